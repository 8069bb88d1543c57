// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: Text, Image, Button, Canvas, ScrollRect and the
// layout groups as plain state (nothing is drawn or laid out), the pointer event interfaces, and a text
// generator that breaks lines at '\n'.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public Vector2 position;
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class Font : Object { }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public struct UILineInfo { public int startCharIdx; public float height; }
    public struct TextGenerationSettings { public Vector2 generationExtents; }

    public class TextGenerator
    {
        readonly List<UILineInfo> lineList = new List<UILineInfo>();
        public IList<UILineInfo> lines { get { return lineList; } }
        public int lineCount { get { return lineList.Count; } }
        /// <summary>
        /// The settings are ignored and only '\n' starts a line, with every height 0. Unity wraps
        /// to the generation extents and fills in the line heights.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            lineList.Clear();
            lineList.Add(new UILineInfo { startCharIdx = 0 });
            for (int i = 0; i < str.Length; i++) if (str[i] == '\n') lineList.Add(new UILineInfo { startCharIdx = i + 1 });
            return true;
        }
    }

    public class Canvas : EventSystems.UIBehaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        /// <summary>
        /// This is null when the object has a plain Transform; in Unity a Graphic always has a
        /// RectTransform.
        /// </summary>
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        readonly TextGenerator generator = new TextGenerator();
        public TextGenerator cachedTextGenerator { get { return generator; } }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) { return new TextGenerationSettings { generationExtents = extents }; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float _fill = 1f;
        public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : EventSystems.UIBehaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : EventSystems.UIBehaviour { public RectTransform content; public float horizontalNormalizedPosition, verticalNormalizedPosition; }

    public class LayoutGroup : EventSystems.UIBehaviour { public RectOffset padding = new RectOffset(); }
    public class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
