/*
 * Tests world scripts: the storm's repeating lightning and thunder, biome zones switching their
 * scenery, clothing hung on the anchors of every copy of a player, a collision sound, and a remote
 * copy easing toward the owner's rotation. Most tests step the engine with Frames; the rotation
 * test calls Engine.Step with an explicit 0.02 s step. Clothes builds a clothing prefab with one
 * clothingPart per anchor it names.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
    [Fact]
    public void TheStormFlashesAfterARandomPauseWithThunderForItsLengthAgainAndAgain()
    {
        stormManager storm = new GameObject("Storm").AddComponent<stormManager>();
        storm.gameObject.AddComponent<reloadAudio>();
        storm.gameObject.AddComponent<AudioSource>();
        storm.lightning = new GameObject("Lightning");
        storm.lightning.SetActive(false);
        storm.clip = new AudioClip { name = "thunder" };
        // A pause of 1 to 2 seconds is expected between flashes, checked below as 10 to 20 frames.
        storm.min = 1;
        storm.max = 2;
        storm.length = 0.5f;
        Frames(1);
        for (int flash = 1; flash <= 3; flash++)
        {
            int frames = 0;
            // The 30-frame cap stops the wait when no flash comes, so the range check fails
            // instead of looping forever.
            while (!storm.lightning.activeSelf && frames < 30) { Frames(1); frames++; }
            Assert.InRange(frames, 10, 20);
            Assert.Equal(flash, storm.GetComponent<AudioSource>().played.Count);
            // The flash lasts length 0.5: it is still on after 4 more frames and off on the 5th.
            Frames(4);
            Assert.True(storm.lightning.activeSelf);
            Frames(1);
            Assert.False(storm.lightning.activeSelf);
        }
    }

    [Fact]
    public void EnteringAndLeavingABiomeZoneShowsAndHidesOnlyThatBiome()
    {
        biomeDetector detector = new GameObject("Player").AddComponent<biomeDetector>();
        Collider body = detector.gameObject.AddComponent<Collider>();
        detector.winterob = new GameObject();
        detector.beachob = new GameObject();
        detector.riverob = new GameObject();
        detector.alpineob = new GameObject();
        GameObject winter = new GameObject("Winter");
        winter.AddComponent<biomeTrigger>().currentBiome = biome.winter;
        GameObject beach = new GameObject("Beach");
        beach.AddComponent<biomeTrigger>().currentBiome = biome.beach;

        // The trigger gets the player's collider, as the engine would pass it on contact.
        winter.SendMessage("OnTriggerEnter", body);
        Frames(1);
        Assert.True(detector.winterob.activeSelf);
        Assert.False(detector.beachob.activeSelf || detector.alpineob.activeSelf);
        // Leaving a zone that was never entered must not hide the winter scenery.
        beach.SendMessage("OnTriggerExit", body);
        Frames(1);
        Assert.True(detector.winterob.activeSelf);
        winter.SendMessage("OnTriggerExit", body);
        Frames(1);
        Assert.False(detector.winterob.activeSelf);
    }

    static clothingTemplate Clothes(int id, params ClothingAnchor[] anchors)
    {
        GameObject prefab = Engine.Prefab(new GameObject("Clothes " + id));
        foreach (ClothingAnchor anchor in anchors)
        {
            GameObject part = new GameObject("Part");
            part.transform.SetParent(prefab.transform);
            part.AddComponent<clothingPart>().anchor = anchor;
        }
        // The clothingID doubles as the index into the player's clothingDictionary.
        return new clothingTemplate { clothingID = id, prefab = prefab };
    }

    [Fact]
    public void TheOwnersClothesHangOnTheNamedAnchorsOfEveryCopyAndANewSelectionReplacesThem()
    {
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(5, 0, 0);
        player.AddComponent<PhotonView>();
        // hat hangs one part on anchor h; shirt hangs two, on b and l; nothing has no prefab.
        clothingTemplate nothing = new clothingTemplate(), hat = Clothes(1, ClothingAnchor.h), shirt = Clothes(2, ClothingAnchor.b, ClothingAnchor.l);
        // Index 0 is null, so selection 0 means no clothing.
        player.AddComponent<clothingDictionary>().dictionary = new[] { null, hat, shirt };
        player.AddComponent<clothingManager>().currentSelection = new clothingManager.clothingSelection { head = hat, body = shirt, pants = nothing, feet = nothing };
        foreach (ClothingAnchor anchor in new[] { ClothingAnchor.h, ClothingAnchor.b, ClothingAnchor.l })
        {
            GameObject point = new GameObject(anchor.ToString());
            point.transform.SetParent(player.transform);
            // Each anchor point gets y equal to its enum value, so parts hung on the wrong anchor
            // would end up at a different position.
            point.transform.position = new Vector3(5, (int)anchor, 1);
            point.AddComponent<clothingAnchr>().anchor = anchor;
        }
        GameObject copy = RemoteCopy(player);
        Frames(1);
        // Head 1 is the hat and body 2 the shirt; pants and feet 0 are empty, so each body should
        // carry 1 + 2 = 3 parts.
        player.GetComponent<PhotonView>().RPC("UpdateSelection", RpcTarget.AllBuffered, 1, 2, 0, 0);

        foreach (GameObject body in new[] { player, copy })
        {
            clothingPart[] parts = body.GetComponentsInChildren<clothingPart>();
            Assert.Equal(3, parts.Length);
            foreach (clothingPart part in parts)
            {
                Assert.Equal(part.anchor, part.transform.parent.GetComponent<clothingAnchr>().anchor);
                // Each part must sit under the anchor with its own anchor value and share that
                // anchor's world position.
                Assert.Equal(part.transform.parent.position, part.transform.position);
            }
        }
    }

    [Fact]
    public void ACollisionPlaysTheClip()
    {
        collisionSound sound = new GameObject().AddComponent<collisionSound>();
        sound.gameObject.AddComponent<AudioSource>();
        sound.soundFX = new AudioClip { name = "thud" };
        // The Collision has no collider, so the clip plays whatever was hit.
        sound.gameObject.SendMessage("OnCollisionEnter", new Collision(null));
        Assert.Same(sound.soundFX, Assert.Single(sound.GetComponent<AudioSource>().played));
    }

    [Fact]
    public void ARemoteCopyEasesTowardTheOwnersRotation()
    {
        syncRotation owner = new GameObject().AddComponent<syncRotation>();
        owner.obj = owner.gameObject;
        // These values are a 90° turn about the y axis.
        owner.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
        PhotonView view = owner.gameObject.AddComponent<PhotonView>();
        syncRotation remote = new GameObject().AddComponent<syncRotation>();
        remote.obj = remote.gameObject;
        remote.gameObject.AddComponent<PhotonView>().ViewID = view.ViewID;
        remote.GetComponent<PhotonView>().IsMine = false;

        Engine.Step(0.02f);
        // After one 0.02 s step the copy has turned only partway toward the owner.
        Assert.InRange(remote.transform.rotation.y, 0.05f, 0.5f);
        for (int i = 0; i < 40; i++) Engine.Step(0.02f);
        // After 40 more steps, 0.8 s, it matches the owner's rotation to three decimals.
        Assert.Equal(0.7071068f, remote.transform.rotation.y, 3);
    }
}
