using UnityEngine;

public static class GlobalParameters
{
    public enum TypeThings {None, Wood, Steel, Glass, Something1, Something2, Something3, Something4, Something5, Something6}

    public enum TypeLangue {Nothing, PreventRight, PreventLeft, ForceRight, ForceLeft}


    // TileSize en pixels !!
    // On suppose que les tiles ont une forme carrée
    public static int TileSize = 32;

    // LevelMin en nombre de tiles !!
    public static float LevelMinWidth = 32;
    /// <summary>
    /// Sizes in tiles; 32 by 18 tiles at 32 pixels each gives 1024 by 576 pixels.
    /// </summary>
    public static float LevelMinHeight = 18;

    // Le nombre de tiles par défaut en train d'etre placé
    public static int NbrDebrisDefaut = 2;


}
