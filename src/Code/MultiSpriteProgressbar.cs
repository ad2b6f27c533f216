/*
 * Drives a six-segment progress bar by scaling each sprite's x to a share of its starting width.
 * The first value after enabling applies at once; later values tween from the current one, and
 * drops flash every line red.
 */
using DG.Tweening;
using UnityEngine;

namespace Code
{
	public class MultiSpriteProgressbar : MonoBehaviour
	{
		public SpriteRenderer[] Lines;
		private float currentPercent;
		private float[] originalScale;
		private bool first = true;
		private void Init()
		{
			// Widths are captured on the first update, so Lines needs at least six entries by
			// then.
			originalScale = new float[6];
			for (var index = 0; index < 6; index++)
			{
				originalScale[index] = Lines[index].transform.localScale.x;
			}
		}
		public void OnEnable()
		{
			first = true;
		}
		public void UpdatePercent(float _percent)
		{
			if (originalScale == null)
			{
				this.Init();
			}
			if (this.first)
			{
				this.currentPercent = _percent;
				this.first = false;
				this.Do(_percent);
				return;
			}
			if (_percent < this.currentPercent)
			{
				for (var index = 0; index < Lines.Length; index++)
				{
					Lines[index].DOComplete();
					Lines[index].DOColor(Color.red, 0.5f).From().SetEase(Ease.OutCubic).SetDelay(0.1f);
				}
			}
			// Stops the previous tween so only one tween writes currentPercent.
			DOTween.Kill(this);
			DOTween.To(_f => this.Do(_f), this.currentPercent, _percent, 0.3f).SetId(this);
		}
		private void Do(float _percent)
		{
			var percent = _percent * 600;
			this.currentPercent = _percent;
			for (var line = 0; line < 6; line++)
			{
				var t = Lines[line].transform.localScale;
				var slash = Mathf.Clamp((percent - (line * 100)) / 100, 0, 1);
				t.x = originalScale[line] * slash;
				Lines[line].transform.localScale = t;
			}
		}
	}
}
