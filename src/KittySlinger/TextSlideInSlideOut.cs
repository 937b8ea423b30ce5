/*
 * On each PerfectShoot event, shows a random sentence and slides the text across its parent. It
 * snaps off the left edge, dashes to the centre in 0.05 s, drifts a tenth of its width in 0.3 s,
 * then exits at the right in 0.05 s.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace KittySlinger
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TextSlideInSlideOut : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _parent;
        [SerializeField]
        private List<string> _sentences;

        private RectTransform _rect;
        private TextMeshProUGUI _textComponent;
        private float _canvasWidth;
        private float _rectWidth;
        private float _diff;

        private void Start()
        {
            _textComponent = GetComponent<TextMeshProUGUI>();
            _canvasWidth = _parent.sizeDelta.x;
            _rect = GetComponent<RectTransform>();
            _rectWidth = _rect.sizeDelta.x;
            _diff = _canvasWidth - _rectWidth;

            ResetPosition();

            PlayerBehaviour.PerfectShoot.AddListener(Launch);
        }

        private void Launch()
        {
            // The widths are read once in Start; e.g. a parent 1080 wide and text 600 wide give a
            // centre of 240, a drift to 300 and an exit at 1080.
            var center = _diff * 0.5f;
            var right = _canvasWidth;

            _textComponent.text = _sentences[Random.Range(0, _sentences.Count)];
            ResetPosition();

            var sequence = DOTween.Sequence();
            sequence.Append(_rect.DOAnchorPosX(center, 0.05f));
            sequence.Append(_rect.DOAnchorPosX(center + _rectWidth * 0.1f, 0.3f));
            sequence.Append(_rect.DOAnchorPosX(right, 0.05f));
        }

        private void ResetPosition()
        {
            // Puts the text its own width to the left of the origin and keeps its Y.
            _rect.anchoredPosition = new Vector2(-_rectWidth, _rect.anchoredPosition.y);
        }
    }
}
