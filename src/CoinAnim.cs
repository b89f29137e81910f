/// <summary>
/// Plays the Animator state named coin through AnimationPlayer's Play.
/// </summary>
public class CoinAnim : AnimationPlayer
{
    public void Play()
    {
        Play("coin");
    }
}
