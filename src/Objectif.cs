/*
 * Serializable data for one objective: name, description, completion flag and score.
 */
using UnityEngine;

[System.Serializable]
public class Objectif
{
    public string nom;
    public string description;
    public bool estComplete;
    public int valeurScore;
}
