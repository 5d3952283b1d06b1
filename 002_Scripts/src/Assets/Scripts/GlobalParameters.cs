using UnityEngine;

public static class GlobalParameters
{
    public static int TileSize = 16;

    public static float LevelMinWidth = 10;
    public static float LevelMinHeight = 8;

    #region Thing
    /// <summary>
    /// Type of debris this thing is made of
    /// </summary>
    public enum TypeThings { None, Wood, Steel, Glass, Something1, Something2, Something3, Something4, Something5, Something6 };

    /// <summary>
    /// How many debris this Thing create when it is destroyed
    /// </summary>
    public static int NbrDebrisDefaut = 6;
    #endregion

    public enum TypeLangue { Nothing, PreventRight, PreventLeft, ForceRight, ForceLeft };
}
