/*
 * Picks the background song from the current world's index: songs[1] for world 1, songs[4] for
 * world 4 and songs[0] otherwise. While the playing clip differs from that choice, it sets the
 * Animator's Fade bool every frame. songSwap then puts the chosen clip in, clears Fade and starts
 * playback.
 */
using UnityEngine;

public class MusicMan : MonoBehaviour
{
    GameObject EH;
    public AudioClip[] songs;
    int songIndex;
    // Start is called before the first frame update
    void Start()
    {
        EH = GameObject.Find("EncounterHandler");
        songIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (EH.GetComponent<EncounterHandler>().currentWorld.worldIndex == 1)
        {
            songIndex = 1;
            if (gameObject.GetComponent<AudioSource>().clip != songs[songIndex])
            {
                gameObject.GetComponent<Animator>().SetBool("Fade", true);
            }

        }
        else if (EH.GetComponent<EncounterHandler>().currentWorld.worldIndex == 4)
        {
            songIndex = 4;

            if (gameObject.GetComponent<AudioSource>().clip != songs[songIndex])
            {
                gameObject.GetComponent<Animator>().SetBool("Fade", true);
            }

        }
        else
        {
            songIndex = 0;
            if (gameObject.GetComponent<AudioSource>().clip != songs[songIndex])
            {
                gameObject.GetComponent<Animator>().SetBool("Fade", true);
            }

        }
    }


    public void songSwap()
    {
            // songIndex holds Update's latest choice, so the clip swapped in matches the current
            // world.
            gameObject.GetComponent<AudioSource>().clip = songs[songIndex];
        gameObject.GetComponent<Animator>().SetBool("Fade", false);
        gameObject.GetComponent<AudioSource>().Play();
    }
}
