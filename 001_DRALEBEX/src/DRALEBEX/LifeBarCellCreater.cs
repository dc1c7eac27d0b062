/*
 * A RawImage that draws a generated mask texture. The first time it needs one, it copies
 * TextureImg into TextureMap. It repaints that copy whenever Value changes or the rect is resized,
 * and sets uvRect from Value. Dispose destroys the copy once, and OnDestroy calls it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarCellCreater : RawImage, IDisposable
    {
        private Texture2D TextureMap;
        public Texture2D TextureImg;

        float mValue;
        bool mDispose = false;

        public LifeBarCellCreater()
            : base()
        {

        }

        public float Value
        {
            set
            {
                // Only a changed value triggers the full-texture repaint, and setting it also
                // activates the object. The first assignment of 0 does nothing, because mValue
                // already starts at 0.
                if (mValue != value)
                {
                    mValue = value;
                    gameObject.SetActive2(true);
                    OnRectTransformDimensionsChange();
                }
            }
            get
            {
                return mValue;
            }
        }


        protected override void OnRectTransformDimensionsChange()
        {
            if (null == TextureImg)
            {
                return;
            }

            // The copy is created lazily and is the only texture written to, so TextureImg stays
            // untouched. Without TextureImg nothing is drawn.
            if (null == TextureMap)
            {
                TextureMap = GameObject.Instantiate(TextureImg);
            }

            base.OnRectTransformDimensionsChange();

            // SetImagePixel receives width minus Value and width, so columns from width - Value to
            // the last one become opaque black and all others transparent white. For example,
            // width 100 and Value 30 blackens columns 70 to 99. The uvRect below then uses Value
            // as its width in UV units.
            int pixelXCount = TextureMap.width;
            float firstPartPixelX = Value;
            SetImagePixel(pixelXCount - firstPartPixelX, pixelXCount);
            base.uvRect = new Rect(0, 0, Value, 1f);
        }

        /// <summary>
        /// Rewrites every pixel and then uploads with Apply, so each call costs in proportion to
        /// the texture area. At the end it assigns the copy as this RawImage's texture.
        /// </summary>
        void SetImagePixel(float firstPixelIndex, float lastPixelIndex)
        {
            int pixelXCount = TextureMap.width;
            int pixelYCount = TextureMap.height;
            Color pixelColor;
            for (int x = 0; x < pixelXCount; x++)
            {
                for (int y = 0; y < pixelYCount; y++)
                {
                    if (x >= firstPixelIndex && x <= lastPixelIndex)
                    {
                        pixelColor = new Color(0f, 0f, 0f, 1f);
                    }
                    else
                    {
                        pixelColor = new Color(1f, 1f, 1f, 0f);
                    }
                    TextureMap.SetPixel(x, y, pixelColor);
                }
            }
            TextureMap.Apply();
            texture = TextureMap;
        }

        protected override void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// Later calls return early. Only the instantiated copy is destroyed; TextureImg is just
        /// dropped.
        /// </summary>
        public void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;
            }
            else
            {
                return;
            }

            if (TextureMap != null)
            {
                GameObject.DestroyObject(TextureMap);
                TextureMap = null;
            }

            TextureImg = null;
        }
   
    }
}
