/*
 * Keeps a shared, reference-counted grey copy of each UI material. Add hands out one copy per base
 * material with the UNITY_UI_GRAY keyword enabled and counts its users. Remove gives back one use
 * and destroys the copy when the count reaches zero, and Clear destroys every copy at once. Each
 * Add that returned a copy should be matched by one Remove with that copy.
 */
using System.Collections.Generic;

using UnityEngine;



namespace Framework

{

    public class GrayMaterials

    {

        private class MatEntry

        {

            public Material baseMat;

            public Material customMat;

            public int count;

        }



        private static List<MatEntry> list = new List<MatEntry>();



        /// <summary>

        /// 生成自定义材质

        /// </summary>

        public static Material Add(Material baseMaterial)

        {

            // Materials without a _UseGray property are returned unchanged and not counted, so
            // passing them to Remove later finds no entry and does nothing.
            if (baseMaterial == null || !baseMaterial.HasProperty("_UseGray"))

            {

                return baseMaterial;

            }



            for (int i = 0; i < list.Count; ++i)

            {

                MatEntry ent = list[i];

                if (ent.baseMat == baseMaterial)

                {

                    ++ent.count;

                    return ent.customMat;

                }

            }



            // The copy is made from the base material, and the grey keyword is turned on only on
            // the copy.
            MatEntry newEnt = new MatEntry();

            newEnt.baseMat = baseMaterial;

            newEnt.customMat = new Material(baseMaterial);

            newEnt.count = 1;

            list.Add(newEnt);

            newEnt.customMat.EnableKeyword("UNITY_UI_GRAY");



            return newEnt.customMat;

        }



        /// <summary>

        /// 自定义材质使用完后，可以释放，引用计数为零，自动释放

        /// </summary>

        public static void Remove(Material customMaterial)

        {

            if (customMaterial == null)

            {

                return;

            }



            for (int i = 0; i < list.Count; ++i)

            {

                MatEntry ent = list[i];

                if (ent.customMat == customMaterial)

                {

                    --ent.count;

                    if (ent.count <= 0)

                    {

                        // Two Adds followed by two Removes take the count through 1, 2, 1, 0, and
                        // the copy is destroyed on the second Remove.
                        Object.Destroy(ent.customMat);

                        ent.baseMat = null;

                        list.RemoveAt(i);

                    }

                    return;

                }

            }

        }


        /// <summary>

        /// 释放所有自定义材质

        /// </summary>

        public static void Clear()

        {

            // Ignores the counts, so any copy still held by a caller is destroyed too.
            for (int i = 0; i < list.Count; ++i)

            {

                MatEntry ent = list[i];

                Object.Destroy(ent.customMat);

                ent.baseMat = null;

            }

            list.Clear();

        }

    }

}
