namespace PrimitivePlus
{
    public static class PrimitivePlusConstants
    {
        /// <summary>
        /// Project-relative folders ending in a slash; append file names directly.
        /// </summary>
        public const string PRIMITIVE_PLUS_MATERIALS_PATH = "Assets/PrimitivePlus/Resources/Materials/";
        public const string PRIMITIVE_PLUS_MESHES_PATH = "Assets/PrimitivePlus/Resources/Meshes/";
    }
}
