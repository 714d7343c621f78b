using UnityEngine;
using DG.Tweening;

namespace milaTor.Widget
{
    /// <summary>
    /// A pop-up panel that WidgetManager shows and hides, with its UITween where it has one.
    /// </summary>
    public class Widget : MonoBehaviour
    {
        /// <summary>
        /// Hook for subclasses; the base widget needs no set-up.
        /// </summary>
        protected virtual void Awake()
        {
        }

        public void Show(bool useTween)
        {
            gameObject.SetActive(true);
            UITween tween = GetComponent<UITween>();
            if (useTween && tween != null)
            {
                tween.Show();
            }
        }

        /// <summary>
        /// With a tween the object is deactivated once the hide tween ends.
        /// </summary>
        public void Hide(bool useTween)
        {
            UITween tween = GetComponent<UITween>();
            if (useTween && tween != null)
            {
                tween.Hide().OnComplete(() => gameObject.SetActive(false));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
