/*
 * Runs an enemy NPC every frame. It tries an attack when a ray hits anything within 2 units ahead,
 * and sets animator flags from the NavMeshAgent's velocity and a ground ray. It then steers the
 * agent toward targetPos. Attacked retargets the NPC to a random player.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemyNpcBrain : MonoBehaviour
{
    public GameObject targetPos;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        // The ray starts one unit below the transform. Any collider it hits, not only a player,
        // triggers an attack attempt.
        if (Physics.Raycast(transform.position + -transform.up, transform.forward, out hit, 2))
        {
            GetComponent<enemyNpcWeapon>().AttemptToAttack();
        }
        bool moving;
        if (GetComponent<UnityEngine.AI.NavMeshAgent>().velocity.magnitude > 0.1f)
        {
            moving = true;
        }
        else
        {
            moving = false;
        }
        anim.SetBool("moving", moving);
        // "running" is set when velocity exceeds the agent's speed minus 0.5; for example, with
        // speed 3.5 the threshold is 3.0.
        anim.SetBool("running", (GetComponent<UnityEngine.AI.NavMeshAgent>().velocity.magnitude > -0.5f + GetComponent<UnityEngine.AI.NavMeshAgent>().speed));
        anim.SetBool("airborne", !IsGroundedTest());
        // targetPos must be set before the first Update; expandStromShieldButton sets it at spawn,
        // and Attacked replaces it.
        GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(targetPos.transform.position);
    }

    public bool IsGroundedTest()
    {
        bool ground = false;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, 1.3f))
        {
            ground = true;
        }

        return ground;
    }

    public void Attacked()
    {
        List<GameObject> possibleTargets = new List<GameObject>();
        foreach(playerMovement obj in FindObjectsOfType<playerMovement>())
        {
            possibleTargets.Add(obj.gameObject);
        }
        // Picks uniformly among every object that has a playerMovement. With no players in the
        // scene the list is empty and the index lookup throws.
        targetPos = possibleTargets[Random.Range(0, possibleTargets.Count)];
    }
}
