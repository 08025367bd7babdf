/*
 * A component that holds a list of Transforms set on the component and returns one by its list
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class FindDragonBoneByIndex : MonoBehaviour
    {
        public List<Transform> TransformList;

        public Transform GetTransformByIndex(int index)
        {
            // The index must be within the list; List throws ArgumentOutOfRangeException
            // otherwise.
            return TransformList[index];
        }
    } 
}
