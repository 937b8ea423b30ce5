/*
 * Draws one score marker whose line, label and highlight share one color. The first Highlight call
 * plays a quick grow-then-shrink pulse and spawns star particles as a child of this object.
 */
using DG.Tweening;
using CalsaLio.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace KittySlinger
{
	public class ScoreIndicatorPresenter : MonoBehaviour
	{
		[SerializeField] private SpriteRenderer _scoreLine;
		[SerializeField] private Image _highlight;
		[SerializeField] private TextMeshProUGUI _scoreText;

		private bool _alreadyHighlighted;
		
		public void SetColor(Color color)
		{
			_scoreLine.color = color;
			_scoreText.color = color;
			// Same hue at alpha 0.2, so the highlight stays faint behind the line and text.
			_highlight.color = new Color(color.r, color.g, color.b, 0.2f);
		}

		public void SetText(string text)
		{
			_scoreText.text = text;
		}

		public void Highlight()
		{
			// The flag is never cleared in this class, so after the first call Highlight does
			// nothing.
			if (!_alreadyHighlighted)
			{
				var seq = DOTween.Sequence();
				seq.Append(_highlight.transform.DOScale(Vector2.one, .06f));
				seq.Append(_highlight.transform.DOScale(Vector2.zero, .06f));

				Instantiate(HSingleton<PrefabHolder>.Instance.ScoreIndicatorStarParticles, transform);
				
				_alreadyHighlighted = true;
			}
		}
	}
}
