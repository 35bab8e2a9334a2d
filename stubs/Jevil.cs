// Stand-in for Jevil's byte helpers.
using System;
using System.Linq;
using UnityEngine;

namespace Jevil
{
    public static class Utilities
    {
        public static byte[] Flatten(byte[][] arrays)
        {
            return arrays.SelectMany(array => array).ToArray();
        }

        public static byte[] ToBytes(this Vector3 vector)
        {
            return Flatten([BitConverter.GetBytes(vector.x), BitConverter.GetBytes(vector.y), BitConverter.GetBytes(vector.z)]);
        }
    }
}
