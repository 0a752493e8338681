/*
 * Holds two store addresses; the second ends with the running app's identifier.
 */
using UnityEngine;

public static class Utilities
{
    public static readonly string MOREGAMES_URL = "https://play.google.com/store/apps";
    public static readonly string BRIVOLOR_URL = "https://play.google.com/store/apps/details?id=" + Application.identifier;
}
