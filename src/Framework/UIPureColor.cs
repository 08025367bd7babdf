/*
 * A component that recolors the Graphic on its object with one target color while enabled, and
 * restores the color captured on enable when disabled. It registers for the Graphic's
 * dirty-material callback. Whenever the material is rebuilt, a default UI material is swapped for
 * the matching pure-color material from UIMaterialCache. Custom materials are left as they are.
 * Both the color property and the enable callbacks go through UpdateColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIPureColor : MonoBehaviour
    {

        /// <summary>
        /// The component must sit on an object with a Graphic; Awake reads its color with no null
        /// check.
        /// </summary>
        private Graphic graphic;

        private Material sourceMaterial;
        private Color sourceColor;
        private Color targetColor;

        /// <summary>
        /// This is a re-entry guard. OnMaterialDirty assigns graphic.material itself, which marks
        /// the material dirty again and calls back into it.
        /// </summary>
        private bool lockListener = false;

        public Color color
        {
            get
            {
                return this.targetColor;
            }
            set
            {
                this.targetColor = value;
                this.UpdateColor();
            }
        }

        void Awake()
        {
            this.graphic = this.GetComponent<Graphic>();
            this.sourceColor = graphic.color;
        }

        void OnEnable()
        {
            if (this.graphic == null)
            {
                return;
            }
            this.graphic.RegisterDirtyMaterialCallback(OnMaterialDirty);
            // Marking the material dirty runs OnMaterialDirty right away, so the pure-color
            // material is swapped in before the color is applied.
            graphic.SetMaterialDirty();
            // The color at enable is what disabling restores, so a change made while disabled is
            // kept.
            this.sourceColor = graphic.color;
            this.UpdateColor();
        }

        void OnDisable()
        {
            if (this.graphic == null)
            {
                return;
            }
            this.graphic.UnregisterDirtyMaterialCallback(OnMaterialDirty);

            if (sourceMaterial != null)
            {
                // If a default material was swapped out, clearing graphic.material makes the
                // Graphic use its default again. A custom material was never replaced, so only a
                // rebuild is requested.
                if (sourceMaterial == Image.defaultETC1GraphicMaterial || sourceMaterial == Graphic.defaultGraphicMaterial)
                {
                    this.graphic.material = null;
                }
                else
                {
                    this.graphic.SetMaterialDirty();
                }
            }
            this.UpdateColor();
        }

        void UpdateColor()
        {
            // This branches on enabled, not on which callback called it: while enabled,
            // targetColor is shown; otherwise the color captured in OnEnable is shown.
            if (this.enabled)
            {
                this.graphic.color = this.targetColor;
            }
            else
            {
                this.graphic.color = this.sourceColor;
            }
        }

        void OnMaterialDirty()
        {
            if (lockListener)
            {
                return;
            }
            lockListener = true;

            // If a pure-color material is already assigned, it is reset first, so the Graphic
            // reports its default material and sourceMaterial never records the replacement.
            var currentMater = this.graphic.material;
            if (currentMater == UIMaterialCache.etc1PureColorMaterial || currentMater == UIMaterialCache.pureColorMaterial)
            {
                this.graphic.material = null;
            }


            // With no material assigned, Graphic.material returns its default material, which is
            // what the two comparisons below detect.
            sourceMaterial = this.graphic.material;
            if (sourceMaterial == Image.defaultETC1GraphicMaterial)
            {
                this.graphic.material = UIMaterialCache.etc1PureColorMaterial;
            }
            else if (sourceMaterial == Graphic.defaultGraphicMaterial)
            {
                this.graphic.material = UIMaterialCache.pureColorMaterial;
            }


            lockListener = false;
        }

    } 
}
