/*
 * A playerButton whose press triggers the pyramid's "change" animation, shows the storm and
 * cyclones, and starts spawning enemy waves from table. Each wave spawns amt networked copies of
 * the named prefab at random cyclones, aimed at the pyramid, and then waits waitTime seconds.
 * After the last wave, the storm and cyclones are hidden again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class expandStromShieldButton : playerButton
{
    public GameObject storm;
    public GameObject[] cyclones;

    [System.Serializable]
    public struct troop
    {
        public string name;
        public int amt;
    }

    public troop[] table;

    public float waitTime;
    public GameObject pyramid;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void OnButtonPress()
    {
        base.OnButtonPress();
        pyramid.GetComponent<Animator>().SetTrigger("change");
        foreach(GameObject obj in cyclones)
        {
            obj.SetActive(true);
        }
        storm.SetActive(true);
        StartCoroutine(SpawnTroops());
    }

    GameObject GetRandomCyclone()
    {
        List<GameObject> possibles = new List<GameObject>();
        foreach(GameObject obj in cyclones)
        {
            possibles.Add(obj);
        }
        // Picks uniformly among all cyclones, so the array must not be empty.
        return possibles[Random.Range(0, possibles.Count)];
    }

    IEnumerator SpawnTroops()
    {
        foreach(troop wave in table)
        {
            for(int i = wave.amt; i >0; i -= 1)
            {
                GameObject obj = Photon.Pun.PhotonNetwork.Instantiate(wave.name, GetRandomCyclone().transform.position, transform.rotation);
                // Each spawned prefab needs an enemyNpcBrain, which is pointed at the pyramid.
                obj.GetComponent<enemyNpcBrain>().targetPos = pyramid;
            }
            // The wait follows every wave, including the last, so the storm stays up for waitTime
            // seconds after the final spawn.
            yield return new WaitForSeconds(waitTime);
        }
        foreach(GameObject obj in cyclones)
        {
            obj.SetActive(false);
        }
        storm.SetActive(false);
    }
}
