using UnityEngine;
using System.Collections.Generic;

namespace milaTor.Widget
{
    /// <summary>
    /// Loads widgets by id from their prefabs (once, under the manager) and keeps the stack of those
    /// shown; the last pushed is the top.
    /// </summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        public List<WidgetData> widgetDatas = new List<WidgetData>();

        Dictionary<WidgetName, Widget> widgets = new Dictionary<WidgetName, Widget>();
        List<Widget> stack = new List<Widget>();

        public int nowStackSize
        {
            get { return stack.Count; }
        }

        public Widget topofStack
        {
            get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
        }

        /// <summary>
        /// Widgets marked PoolOnLoad are loaded, hidden, at once.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            foreach (WidgetData data in widgetDatas)
            {
                if (data.PoolOnLoad)
                {
                    GetWidget(data.Id);
                }
            }
        }

        public Widget GetWidget(WidgetName id)
        {
            Widget widget;
            if (widgets.TryGetValue(id, out widget) && widget != null)
            {
                return widget;
            }
            WidgetData data = widgetDatas.Find(d => d.Id == id);
            GameObject obj = (GameObject)Instantiate(Resources.Load(data.perfabPath));
            obj.transform.SetParent(transform);
            obj.SetActive(false);
            widget = obj.GetComponent<Widget>();
            widgets[id] = widget;
            return widget;
        }

        public void Push(WidgetName id, bool useTween, bool hideLast, bool clearStack, bool allowRepeat)
        {
            Widget widget = GetWidget(id);
            // clearStack hides and pops every stacked widget first.
            if (clearStack)
            {
                foreach (Widget stacked in stack)
                {
                    stacked.Hide(false);
                }
                stack.Clear();
            }
            // hideLast hides the widget below the new one; it shows again when the new one is hidden.
            if (hideLast && topofStack != null)
            {
                topofStack.Hide(false);
            }
            // Without allowRepeat a widget already stacked moves to the top instead of standing twice.
            if (!allowRepeat)
            {
                stack.Remove(widget);
            }
            stack.Add(widget);
            widget.Show(useTween);
        }

        public void HideLastOne(bool useTween)
        {
            if (stack.Count == 0)
            {
                return;
            }
            Widget widget = topofStack;
            stack.RemoveAt(stack.Count - 1);
            widget.Hide(useTween);
            if (topofStack != null && !topofStack.gameObject.activeSelf)
            {
                topofStack.Show(false);
            }
        }
    }
}
