using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as it does on the device, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host as a first run: no saved preferences, the services' records cleared.
static class Fresh {
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void KeepPrefsApart() {
        System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "bowling-tests-prefs.txt"));
    }

    public static void Start(string scene) {
        Host.ResetPlayerPrefs();
        OpenFeintFacade.Achievements.Clear();
        OpenFeintFacade.Scores.Clear();
        OpenFeintFacade.Dashboards.Clear();
        InAppPurchaseFacade.Instance.Requests.Clear();
        InAppPurchaseFacade.AnswerPaid = false;
        GoogleAnalyticsFacade.Events.Clear();
        TapJoy.Balance = 0;
        Play.Start(scene);
    }
}
