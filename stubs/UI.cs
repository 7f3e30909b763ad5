// Stand-in for the Unity engine: the UI parts, pointer events and video player that src/ uses.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : Component
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Component
    {
        public bool interactable = true;
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn;
        public Graphic graphic;

        /// <summary>
        /// This flips isOn with no onValueChanged event or ToggleGroup, unlike Unity's Toggle.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
            {
                isOn = !isOn;
            }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
            {
                onClick.Invoke();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public ulong frameCount;
        public float frameRate = 25;
        public long frame = -1;
        public bool isPlaying;
        public Texture texture;
        float startTime;

        // Plays on awake: from when its object is first active, to its last frame.
        void Start()
        {
            isPlaying = true;
            startTime = Time.time;
            texture = new Texture { name = name };
        }

        void Update()
        {
            if (frame >= (long)frameCount - 1)
            {
                isPlaying = false;
                return;
            }
            // The frame follows Time.time at frameRate with no clip, whereas Unity reports decoded
            // clip frames.
            frame = Math.Min((long)((Time.time - startTime) * frameRate), (long)frameCount - 1);
        }
    }
}
