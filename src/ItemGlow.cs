/*
 * Pooled glow overlay for an item. Awake wraps its canvas, animator and the child "Item Image".
 * SetItem copies the item's sprite into that image and parents the glow to the item. OnSpawn fires
 * the "Shine" trigger and resets rotation and scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public class ItemGlow : APooledObject, IItemGlow
{
    public IUnityTransform Tfm { get; private set; }
    public Canvas Canv { get; private set; }
    public IUnityAnimator Anim { get; private set; }
    public IUnityImage Image { get; private set; }
    public IUnityRectTransform ItemImgTfm { get; private set; }

    private void Awake()
    {
        Tfm = new UnityTransform(this.transform);
        Canv = GetComponent<Canvas>();
        Anim = new UnityAnimator(GetComponent<Animator>());
        Image = new UnityImage(Tfm.Find("Item Image").GetComponent<Image>());
        ItemImgTfm = new UnityRectTransform(Image.transform as RectTransform);
    }

    public void SetItem(IItem item)
    {
        Image.sprite = item.SprRdr.sprite;
        // Sprite.pivot is in pixels, while RectTransform.pivot is normalised from 0 to 1, so it is
        // divided by the texture rect size: pivot (32, 0) on a 64x64 rect gives (0.5, 0).
        var pivot = item.SprRdr.sprite.pivot;
        pivot.x = pivot.x / item.SprRdr.sprite.textureRect.width;
        pivot.y = pivot.y / item.SprRdr.sprite.textureRect.height;
        ItemImgTfm.pivot = pivot;
        // After parenting, local position, scale and rotation are reset so the glow sits on the
        // item's origin. The image size takes the renderer's bounds size.
        Tfm.SetParent(item.Tfm.transform);
        ItemImgTfm.sizeDelta = item.SprRdr.bounds.size;
        Tfm.localPosition = Vector3.zero;
        Tfm.localScale = Vector3.one;
        Tfm.localRotation = Quaternion.identity;
    }

    public override void OnDespawn()
    {
    }

    public override void OnSpawn()
    {
        Anim.SetTrigger("Shine");
        
        // Set rotation so it appears to be on top of the item.
        Tfm.rotation = Quaternion.identity;
        Tfm.localScale = Vector3.one;
    }
}
