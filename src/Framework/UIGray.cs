/*
 * Greys a Graphic in two ways. As an IMaterialModifier, it substitutes a material obtained from
 * GrayMaterials for the base material when rendering. On material-dirty callbacks, it swaps the
 * default UI materials for cached grey ones from UIMaterialCache. Disabling releases the
 * GrayMaterials entry and either restores the default material or triggers a rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIGray : MonoBehaviour, IMaterialModifier
    {
        private Graphic graphic;
        private Material sourceMaterial;
        private Material targetMaterial;
        private bool lockListener;

        public Material GetModifiedMaterial(Material baseMaterial)
        {
            // While disabled, the base material passes through unchanged.
            if (!enabled)
            {
                return baseMaterial;
            }

            // The new material is obtained before the previous one is released, so targetMaterial
            // always refers to the latest entry.
            Material material = GrayMaterials.Add(baseMaterial);

            if (targetMaterial != null)
            {
                GrayMaterials.Remove(targetMaterial);
            }

            targetMaterial = material;

            return targetMaterial;
        }

        private void Awake()
        {
            graphic = GetComponent<Graphic>();
        }

        private void OnEnable()
        {
            if (graphic == null)
            {
                return;
            }
            // Registers the callback, then marks the material dirty so that OnMaterialDirty runs
            // right away.
            graphic.RegisterDirtyMaterialCallback(OnMaterialDirty);
            graphic.SetMaterialDirty();
        }

        private void OnMaterialDirty()
        {
            if (lockListener)
            {
                return;
            }
            // Assigning graphic.material marks the material dirty again and re-enters this
            // callback. The flag makes that nested call return at once.
            lockListener = true;

            var material = graphic.material;
            // If a grey material from an earlier enable is still assigned, it is cleared first.
            // graphic.material then reports the default again, so sourceMaterial captures the
            // original.
            if (material == UIMaterialCache.etc1GrayMaterial || material == UIMaterialCache.grayMaterial)
            {
                graphic.material = null;
            }

            sourceMaterial = graphic.material;
            // Only the two default materials are replaced here. Custom materials are greyed only
            // through GetModifiedMaterial.
            if (sourceMaterial == Image.defaultETC1GraphicMaterial)
            {
                graphic.material = UIMaterialCache.etc1GrayMaterial;
            }
            else if (sourceMaterial == Graphic.defaultGraphicMaterial)
            {
                graphic.material = UIMaterialCache.grayMaterial;
            }

            lockListener = false;
        }

        private void OnDisable()
        {
            if (graphic == null)
            {
                return;
            }
            graphic.UnregisterDirtyMaterialCallback(OnMaterialDirty);

            if (targetMaterial != null)
            {
                GrayMaterials.Remove(targetMaterial);
                targetMaterial = null;
            }

            // Default materials are restored by clearing the override. Custom ones only need a
            // rebuild.
            if (sourceMaterial != null)
            {
                if (sourceMaterial == Image.defaultETC1GraphicMaterial ||
                    sourceMaterial == Graphic.defaultGraphicMaterial)
                {
                    graphic.material = null;
                }
                else
                {
                    graphic.SetMaterialDirty();
                }
            }
        }
    }
}
