/*
 * Serializable plain data for one collectible: text, score value, position, picked-up flag.
 */
using UnityEngine;

[System.Serializable]
public class DonneesCollectible
{
    public string nom;
    public string description;
    public int valeurScore;
    public Vector3 position;
    public bool estRecupere;
}
