/*
 * Serializable description of one level: objectives, enemies and collectibles keyed by string
 * name, time limit and minimum score.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Niveau
{
    public int id;
    public string nom;
    public List<Objectif> objectifs;
    public Dictionary<string, DonneesEnnemis> ennemis;
    public Dictionary<string, DonneesCollectible> collectibles;
    public float tempsLimite;
    public int scoreMinRequis;
}
