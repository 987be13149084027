// Stands in for Dynamic Fog & Mist (DynamicFogAndMist), a renderer effect: it only holds the fog colours.
using UnityEngine;

namespace DynamicFogAndMist
{
    public class DynamicFog : MonoBehaviour
    {
        public static DynamicFog instance;
        public Color color, color2;
        void OnEnable() => instance = this;
    }
}
