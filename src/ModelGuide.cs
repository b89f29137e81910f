/*
 * Keeps the latest GuideData and raises onGuideFinished when an update moves the player from an
 * unfinished guide to FINISHED_GUIDE_ID.
 */
using System;
using Framework;

public class ModelGuide : SingletonTemplate<ModelGuide>
{
    public const int FINISHED_GUIDE_ID = 99999;

    public GuideData data;
    public event Action onGuideFinished;

    public ModelGuide()
    {
        SingletonBehaviour<NetworkManager>.inst.Register<GuideData>(OnGuideData);
    }

    /// <summary>
    /// Requires that a GuideData has arrived; data is null until then.
    /// </summary>
    public bool IsInGuide()
    {
        return data.CurGuideId != FINISHED_GUIDE_ID;
    }

    /// <summary>
    /// onGuideFinished is raised only when a guide in progress turns finished.
    /// </summary>
    private void OnGuideData(GuideData guideData)
    {
        // There is no earlier state before the first GuideData, so a player who is already
        // finished at login raises nothing.
        var wasInGuide = data != null && IsInGuide();
        data = guideData;
        // Example: 3 followed by 99999 raises the event; 99999 followed by 99999 does not.
        if (wasInGuide && !IsInGuide())
        {
            onGuideFinished?.Invoke();
        }
    }
}
