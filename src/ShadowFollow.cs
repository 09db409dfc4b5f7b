/// <summary>
/// Each frame, moves the shadow sprite to the ball's x and z. While the ball is above the lane, the
/// shadow stays at its starting height, shifted 0.035 in x, and follows the ratio r = (ballY -
/// laneY) / (1 - laneY). Its size scales by r when r exceeds minimumShadowSize and by
/// minimumShadowSize otherwise. Its alpha becomes 1 - r when that is positive, otherwise the
/// previous alpha stays. At or below the lane it uses the minimum size and full opacity and sits 2
/// units below its starting height. The size is then multiplied by shadowMultiplier. For example,
/// with the lane at 0, the ball at 0.8 and default settings, r is 0.8, alpha is 0.2 and the width
/// is 4 times the original.
/// </summary>
public class ShadowFollow : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform ball;
    public UnityEngine.Transform lane;
    private const float _xOffset = 0.035f;
    private float _maxBallYPosition = 1f;
    public float shadowMultiplier = 5f;
    public float minimumShadowSize = 0.5f;

    private PackedSprite _packedSprite;
    private float _originalWidth;
    private float _originalHeight;
    private float _newWidth;
    private float _newHeight;
    private UnityEngine.Vector3 _originalShadowPosition;

    public UnityEngine.Transform objectTransform;

    private void Start() {
        objectTransform = this.transform;

        _packedSprite = GetComponentInChildren<PackedSprite>();
        _originalWidth = _packedSprite.width;
        _originalHeight = _packedSprite.height;
        _originalShadowPosition = objectTransform.position;
    }

    private void Update() {
        objectTransform.position = new UnityEngine.Vector3(ball.position.x, objectTransform.position.y, ball.position.z);

        if (ball.position.y > lane.position.y) {
            objectTransform.position = new UnityEngine.Vector3(ball.position.x - _xOffset, _originalShadowPosition.y, ball.position.z);

            if ((ball.position.y - lane.position.y) / (_maxBallYPosition - lane.position.y) > minimumShadowSize) {
                _newHeight = (ball.position.y - lane.position.y) * _originalHeight / (_maxBallYPosition - lane.position.y);
                _newWidth = (ball.position.y - lane.position.y) * _originalWidth / (_maxBallYPosition - lane.position.y);
            }
            else {
                _newHeight = minimumShadowSize * _originalHeight;
                _newWidth = minimumShadowSize * _originalWidth;
            }

            if (1 - (ball.position.y - lane.position.y) / (_maxBallYPosition - lane.position.y) > 0) {
                _packedSprite.Color = new UnityEngine.Color(_packedSprite.Color.r, _packedSprite.Color.g, _packedSprite.Color.b, 1 - (ball.position.y - lane.position.y) / (_maxBallYPosition - lane.position.y));
            }
        }
        else {
            _newWidth = minimumShadowSize * _originalWidth;
            _newHeight = minimumShadowSize * _originalHeight;
            _packedSprite.Color = new UnityEngine.Color(_packedSprite.Color.r, _packedSprite.Color.g, _packedSprite.Color.b, 1);
            objectTransform.position = new UnityEngine.Vector3(ball.position.x, _originalShadowPosition.y - 2, ball.position.z);
        }

        _packedSprite.SetSize(shadowMultiplier * _newWidth, shadowMultiplier * _newHeight);
    }
}
