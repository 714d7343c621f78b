/*
 * Runs UI tweens from pointer events. Only the event that matches type calls Trigger, which plays
 * the show or hide tween for every id in ids.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace milaTor.Widget
{
    public class UITBtnTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {

        public enum UITweenButtonEventType
        {
            OnClick,
            OnUp,
            OnDown
        }

        public UITweenButtonEventType type = UITweenButtonEventType.OnClick;

        public bool useShow = true;
        /// <summary>
        /// Defaults to a single empty id, so Trigger makes one tween call until ids is set.
        /// </summary>
        public string[] ids = new string[] { string.Empty };

        public void OnPointerDown(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnDown)
            {
                Trigger();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnUp)
            {
                Trigger();
            }
        }


        public void OnPointerClick(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnClick)
            {
                Trigger();
            }
        }

        /// <summary>
        /// useShow picks show or hide once for all ids, and the ids are handled in array order.
        /// </summary>
        void Trigger()
        {
            for (int i = 0; i < ids.Length; ++i)
            {
                if (useShow)
                {
                    UITween.ShowTween(ids[i]);
                }
                else
                {
                    UITween.HideTween(ids[i]);
                }
            }
        }
    }
}
