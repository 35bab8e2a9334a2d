// Stand-in for the ExplosiveBullets mod; its explosion only prints a line.
using System;
using UnityEngine;

namespace ExplosiveBullets
{
    public static class ExplosiveBullets
    {
        public static Action<Vector3, float, float, Vector3> entanglementAction;

        public static void CreateExplosion(Vector3 position, float radius, float multiplier, Vector3 direction)
        {
            Console.WriteLine($"Explosion at {position}, radius {radius}, multiplier {multiplier}, direction {direction}");
        }
    }
}
