/*
 * Dresses a networked character in four clothing slots. On start, only the owning client
 * broadcasts each selected template's clothingID through a buffered RPC, so every client,
 * including ones that join later, runs UpdateSelection. That RPC looks up each ID in the
 * clothingDictionary on the same object and destroys every clothingPart already under the
 * character. It then instantiates each slot's prefab and moves every clothingPart in it onto the
 * child clothingAnchr whose anchor value matches.
 */
using UnityEngine;

public class clothingManager : MonoBehaviour
{
    [System.Serializable]
    public class clothingSelection
    {
        public clothingTemplate head;
        public clothingTemplate body;
        public clothingTemplate pants;
        public clothingTemplate feet;
    }

    /// <summary>
    /// All four slots must be assigned before Start runs, because Start reads clothingID from each
    /// one.
    /// </summary>
    public clothingSelection currentSelection = new clothingSelection();
    // Start is called before the first frame update
    void Start()
    {
        if (!GetComponent<Photon.Pun.PhotonView>().IsMine)
        { return; }
        GetComponent<Photon.Pun.PhotonView>().RPC("UpdateSelection", Photon.Pun.RpcTarget.AllBuffered,
            currentSelection.head.clothingID, currentSelection.body.clothingID,
            currentSelection.pants.clothingID, currentSelection.feet.clothingID);
    }

    // Update is called once per frame
    void Update()
    {

    }

    [Photon.Pun.PunRPC]
    void UpdateSelection(int h, int b, int p, int f)
    {
        clothingSelection selection = new clothingSelection();
        // The IDs are used directly as array indexes, so each template's clothingID must equal its
        // position in the dictionary array.
        selection.head = GetComponent<clothingDictionary>().dictionary[h];
        selection.body = GetComponent<clothingDictionary>().dictionary[b];
        selection.pants = GetComponent<clothingDictionary>().dictionary[p];
        selection.feet = GetComponent<clothingDictionary>().dictionary[f];

        // Removes the pieces already worn, so a repeated RPC replaces the clothing instead of
        // stacking it.
        foreach (clothingPart part in GetComponentsInChildren<clothingPart>())
        {
            Destroy(part.gameObject);
        }

        if (selection.head != null)
        {
            GameObject clothing = Instantiate(selection.head.prefab);
            foreach (clothingPart part in clothing.GetComponentsInChildren<clothingPart>())
            {
                // Each part is parented to its anchor and then moved to the anchor's position; its
                // world rotation is kept as instantiated.
                part.transform.SetParent(GetAnchor(part.anchor).transform);
                part.transform.position = GetAnchor(part.anchor).transform.position;
            }
        }
        if (selection.body != null)
        {
            GameObject clothing = Instantiate(selection.body.prefab);
            foreach (clothingPart part in clothing.GetComponentsInChildren<clothingPart>())
            {
                part.transform.SetParent(GetAnchor(part.anchor).transform);
                part.transform.position = GetAnchor(part.anchor).transform.position;
            }
        }
        if (selection.pants != null)
        {
            GameObject clothing = Instantiate(selection.pants.prefab);
            foreach (clothingPart part in clothing.GetComponentsInChildren<clothingPart>())
            {
                part.transform.SetParent(GetAnchor(part.anchor).transform);
                part.transform.position = GetAnchor(part.anchor).transform.position;
            }
        }
        if (selection.feet != null)
        {
            GameObject clothing = Instantiate(selection.feet.prefab);
            foreach (clothingPart part in clothing.GetComponentsInChildren<clothingPart>())
            {
                part.transform.SetParent(GetAnchor(part.anchor).transform);
                part.transform.position = GetAnchor(part.anchor).transform.position;
            }
        }
    }

    clothingAnchr GetAnchor(ClothingAnchor pos)
    {
        clothingAnchr anchr = null;
        // If several anchors share the same value, the last one found is returned; if none
        // matches, null is returned.
        foreach (clothingAnchr candidate in GetComponentsInChildren<clothingAnchr>())
        {
            if(candidate.anchor == pos)
            {
                anchr = candidate;
            }
        }
        return anchr;
    }
}
