/*
 * Wraps a UI Image and forwards its fill, sprite, visibility and tint, plus its host object and
 * transform. Callers can then move or toggle the image without unwrapping it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngineWrapper
{
    public interface IUnityImage : IUnityObject<Image>
    {
        /// <summary>
        /// The fill runs from 0 to 1 and only shows when the Image's type is Filled; for example,
        /// 0.25 draws a quarter of the sprite.
        /// </summary>
        float fillAmount { get; set; }
        Sprite sprite { get; set; }
        bool enabled { get; set; }
        /// <summary>
        /// The color tints the sprite. Its alpha fades the image without disabling the component.
        /// </summary>
        Color color { get; set; }
        /// <summary>
        /// Both gameObject and transform reach the object that hosts the Image, not a separate one.
        /// </summary>
        GameObject gameObject { get; }
        Transform transform { get; }
    }

    public class UnityImage : IUnityImage
    {
        private readonly Image image;

        public UnityImage(Image image)
        {
            this.image = image;
        }

        public Image Value()
        {
            return image;
        }

        public float fillAmount
        {
            get { return image.fillAmount; }
            set { image.fillAmount = value; }
        }

        public Sprite sprite
        {
            get { return image.sprite; }
            set { image.sprite = value; }
        }

        public bool enabled
        {
            get { return image.enabled; }
            set { image.enabled = value; }
        }

        public Color color
        {
            get { return image.color; }
            set { image.color = value; }
        }

        public GameObject gameObject
        {
            get { return image.gameObject; }
        }

        public Transform transform
        {
            get { return image.transform; }
        }
    }
}
