/*
 * Builds an example level in memory when the scene starts, showing how Niveau, Objectif,
 * DonneesEnnemis and DonneesCollectible fit together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test_yes : MonoBehaviour
{
    void Start()
    {
        CreerNiveauExemple();
    }
    // Exemple de création d'un niveau avec objectifs et données
    public void CreerNiveauExemple()
    {
        // Level 1 has tempsLimite 300 and scoreMinRequis 1000, while its two objectives add up to
        // 200 + 500 = 700, the guardian awards 500 and the single flower 100; dictionary keys such
        // as "gardien" and "fleur1" must be unique, since a repeated key in a collection
        // initializer throws when the level is built.
        Niveau niveau1 = new Niveau
        {
            id = 1,
            nom = "Niveau 1: La Forêt Enchantée",
            tempsLimite = 300,
            scoreMinRequis = 1000,

            // Liste des objectifs
            objectifs = new List<Objectif>
        {
            new Objectif {
                // estComplete is not set, so each objective starts as false.
                nom = "Collecter 5 fleurs magiques",
                description = "Trouvez les fleurs magiques cachées dans la forêt",
                valeurScore = 200
            },
            new Objectif {
                nom = "Défaire le gardien",
                description = "Vainquez le gardien de la forêt",
                valeurScore = 500
            }
        },

            // Dictionnaire des ennemis et leurs données
            ennemis = new Dictionary<string, DonneesEnnemis>
        {
            { "gardien", new DonneesEnnemis {
                pointsDeVie = 100,
                degats = 20,
                vitesseDeDeplacement = 3.5f,
                pointsAttribues = 500
            }}
        },

            // Dictionnaire des collectibles et leurs données
            collectibles = new Dictionary<string, DonneesCollectible>
        {
            { "fleur1", new DonneesCollectible {
                nom = "Fleur Magique",
                description = "Une fleur qui brille de lumière magique",
                valeurScore = 100,
                position = new Vector3(1.0f, 2.0f, 3.0f),
                estRecupere = false
            }}
        }
        };
    }
}
