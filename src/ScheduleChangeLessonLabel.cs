/*
 * On each schedule change, shows or hides the corner label according to the schedule's isLabelHide
 * and localizes it, then, if enabled, flashes a center label with the schedule name.
 */
using UnityEngine;
using DG.Tweening;
using EasySelect;

public class ScheduleChangeLessonLabel : ScheduleChangeEventReceiver {
	public CanvasGroup view;
	public LocalizeText label;
	public CanvasGroup centerLabelCanvas;
	public LocalizeText centerLabel;
    /// <summary>
    /// センターラベルを使用するかどうか
    /// </summary>
    public bool centerLabelEnabled;

	Sequence sq;
	public override void Start()
	{
		base.Start ();
		if (centerLabelCanvas != null) {
			centerLabelCanvas.alpha = 0.0f;
			centerLabel.Reset ();
		}
	}


	public override void  OnChangeSchedule (ScheduleManager sm)
	{
		if(sm.GetCurrentSchedule() == null)
		{
			return;
		}

		if (sm.GetCurrentSchedule ().isLabelHide) {
			view.alpha = 0.0f;
		} else {
			view.alpha = 1.0f;
		}
		label.Localize (sm.GetCurrentSchedule ().scheduleNameKey);

		if (centerLabelCanvas != null) {

            // The center label is skipped while centerLabelEnabled is false and for schedules with
            // ID -1.
            if (!centerLabelEnabled) { return; }
            if (sm.GetCurrentSchedule().scheduleID == -1) { return; }
			centerLabelCanvas.alpha = 0.0f;
			centerLabel.Reset ();
			// A running sequence is killed without completing, so a quick second change restarts
			// the flash; a full run takes 0 + 1 + 0.5 + 3 + 0.5 = 5 seconds.
			if (sq != null && sq.IsPlaying ()) {
				sq.Kill (false);
			}
			sq = DOTween.Sequence ();
			sq.Append (centerLabelCanvas.DOFade (0.0f, 0.0f))
				.AppendInterval (1.0f).Append (centerLabelCanvas.DOFade (1.0f, 0.5f)).AppendInterval(3.0f).Append (centerLabelCanvas.DOFade (0.0f, 0.5f));
			centerLabel.Localize (sm.GetCurrentSchedule ().scheduleNameKey);
		}
	}

	public void CenterLabelEnabled()
	{
		centerLabelEnabled = true;
	}
}
