/// <summary>
/// Holds constant counts of balls, pins, stages, musics, coins and utils for 1_2_0, a support
/// e-mail address, and static, reassignable OpenFeint app name, key, secret and id strings.
/// </summary>
public class Defaults
{
    public const int NumberOfBallsIn1_2_0 = 60;
    public const int NumberOfPinsIn1_2_0 = 40;
    public const int NumberOfStagesIn1_2_0 = 3;
    public const int NumberOfMusicsIn1_2_0 = 6;
    public const int NumberOfCoinsIn1_2_0 = 4;
    public const int NumberOfUtilsIn1_2_0 = 6;

    public const string rockaBowlingEmail = "support@game-studio.example";

    //defaults for openfeint
    public static string OpenFeintAppName = "Rocka Bowling";
    public static string OpenFeintKey = "YOUR_OPENFEINT_KEY";
    public static string OpenFeintSecret = "YOUR_OPENFEINT_SECRET";
    public static string OpenFeintId = "YOUR_OPENFEINT_APP_ID";
}
