using UnityEngine;

[System.Serializable]
// Classes pour stocker les données
public class DonneesEnnemis
{
    public int pointsDeVie;
    public int degats;
    public float vitesseDeDeplacement;
    /// <summary>
    /// In the example level, "gardien" holds 500, equal to its goal's valeurScore.
    /// </summary>
    public int pointsAttribues;
}
