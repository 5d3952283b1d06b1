/*
 * Holds shared static values, such as the tile size that PlayerMovement uses as its climb offset
 * and a default debris count. It also holds enums for material types and for TypeLangue kinds that
 * prevent or force movement left or right.
 */
using UnityEngine;

public static class GlobalParameters
{
    public static int TileSize = 16;
    public static float LevelMinWidth = 90f;
    public static float LevelMinHeight = 70f;


    public static int NbrDebrisDefaut = 4;

    public enum TypeThings
    {
        None,

        Wood,           //On l'utilise pour le joeur 
        Steel,
        Glass,
        Something1,
        Something2,
        Something3,
        Something4,
        Something5,
        Something6,
    }

    public enum TypeLangue
    {
        Nothing,
        PreventRight,
        PreventLeft,
        ForceRight,
        ForceLeft,
    }
}
