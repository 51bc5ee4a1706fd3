/*
 * Holds one world's encounters and numeric settings, and picks random encounters.
 */
using UnityEngine;





public class World : MonoBehaviour
{
    public GameObject[] encounters;

    public double[] RNGWeight;

    public int enemiesKilled;


    public bool currentWorld;

    public double worldCost;

    public double baseHealth;

    public double worldMult;

    public double MoneyMult;

    public double bossMult;

    public int worldIndex;



    public GameObject randomChooser()
    {
        // The roll is 1 to 1000 and selects the first encounter whose weight exceeds it. For
        // example, weights {600, 1001} give encounter 0 for 1–599 and encounter 1 for 600–1000. It
        // returns null if no weight exceeds the roll.
        int RNGNum = Random.Range(1, 1001);
        for (int i = 0; i < RNGWeight.Length; i++)
        {
            if(RNGNum < RNGWeight[i])
            {
                return encounters[i];
            }
        }
        return null;
    }
}
