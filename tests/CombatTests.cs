using Photon.Pun;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CombatTests : EngineTest
{
    /// <summary>
    /// The collider's 1×3×1 size gives each participant a body that rays and range checks can find;
    /// the component of type T is added last and returned, so callers set its fields straight away.
    /// </summary>
    static T Networked<T>(string name, Vector3 position) where T : Component
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = position;
        obj.AddComponent<PhotonView>();
        obj.AddComponent<Collider>().size = new Vector3(1, 3, 1);
        return obj.AddComponent<T>();
    }

    [Fact]
    public void AnExplosionHurtsWhatIsInRangeLessWithDistance()
    {
        entityHealth near = Networked<entityHealth>("Near", new Vector3(2, 0, 0));
        entityHealth far = Networked<entityHealth>("Far", new Vector3(20, 0, 0));
        worldBuildingController house = House(out _, out _);
        house.transform.position = new Vector3(0, 0, 5);
        // One frame before the bomb exists lets the targets and the house run their first frame,
        // so they are set up before any damage arrives.
        Frames(1);
        explodeManager bomb = Networked<explodeManager>("Bomb", Vector3.zero);
        bomb.damage = 50;
        bomb.range = 10;
        Frames(1);
        // The expected losses fit damage × (1 − distance / range): the near target at 2 loses 50 ×
        // 0.8 = 40 and keeps 60, the house building at 5 loses 50 × 0.5 = 25 of its 100, and the
        // far target at 20 lies beyond range 10 and keeps its full 100.
        Assert.Equal(60, near.health, 3);
        Assert.Equal(100, far.health);
        Assert.Equal(75, house.buildings[0].hp);
    }

    [Fact]
    public void AProjectileLaunchesAndOnAHitDamagesMakesItsEffectAndGoes()
    {
        PhotonNetwork.Prefabs["Spark"] = Engine.Prefab(new GameObject("Spark") { tag = "Effect" });
        entityHealth target = Networked<entityHealth>("Target", new Vector3(0, 0, 5));
        weaponProjectile shot = Networked<weaponProjectile>("Shot", Vector3.zero);
        shot.gameObject.AddComponent<reloadAudio>();
        shot.gameObject.AddComponent<AudioSource>();
        // Mass 2 matters for the speed check below: a launch of startSpeed 20 on a body of mass 2
        // gives 20 / 2 = 10.
        shot.gameObject.AddComponent<Rigidbody>().mass = 2;
        shot.startSpeed = 20;
        shot.damage = 30;
        shot.fireFX = new AudioClip { name = "bang" };
        shot.onCollide = PhotonNetwork.Prefabs["Spark"];
        shot.destroyObOnHit = true;
        Frames(1);
        Assert.Single(shot.GetComponent<AudioSource>().played);
        Assert.Equal(10, shot.GetComponent<Rigidbody>().velocity.z);

        // The hit is delivered by message with a Collision wrapping the target's collider, so no
        // physics step is needed.
        shot.gameObject.SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()));
        Assert.Equal(70, target.health);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Effect"));
        // destroyObOnHit is true, so the projectile itself is gone after the hit, while the spark
        // effect stays.
        Assert.Empty(Object.FindObjectsOfType<weaponProjectile>());
        Frames(50);
        // The object left behind by the hit survives 50 frames and is gone on the 51st.
        Assert.Single(Object.FindObjectsOfType<WaitTillDestory>());
        Frames(1);
        Assert.Empty(Object.FindObjectsOfType<WaitTillDestory>());
    }

    /// <summary>
    /// Slot 0 holds the fists and slot 1 the gun; temps, models and leftModels are parallel arrays
    /// indexed by the same weapon number, which currentWeapon selects.
    /// </summary>
    static enemyNpcWeapon Armed(weaponTemplate fists, weaponTemplate gun)
    {
        enemyNpcWeapon enemy = Networked<enemyNpcWeapon>("Enemy", Vector3.zero);
        enemy.gameObject.AddComponent<Animator>();
        enemy.temps = new[] { new itemTemplate { equipable = fists }, new itemTemplate { equipable = gun } };
        enemy.models = new[] { new GameObject("Fists"), new GameObject("Gun") };
        enemy.leftModels = new[] { new GameObject(), new GameObject() };
        return enemy;
    }

    [Fact]
    public void AnEnemyFiresReloadsSwingsDropsAndPicksUpWeapons()
    {
        new GameObject("Camera") { tag = "MainCamera" }.transform.position = new Vector3(0, 5, -10);
        PhotonNetwork.Prefabs["Bullet"] = Engine.Prefab(new GameObject("Bullet") { tag = "Bullet" });
        PhotonNetwork.Prefabs["DroppedItem"] = Engine.Prefab(new GameObject("DroppedItem"));
        PhotonNetwork.Prefabs["DroppedItem"].AddComponent<droppedItem>();
        weaponTemplate fists = new weaponTemplate { melee = true, meleeDelay = 0.2f, damage = 10, fireRate = 0.5f };
        weaponTemplate gun = new weaponTemplate { weaponID = 1, clipSize = 2, fireRate = 0.5f, projectile = PhotonNetwork.Prefabs["Bullet"] };
        enemyNpcWeapon enemy = Armed(fists, gun);
        enemy.currentWeapon = 1;
        // One round out of clipSize 2, so the first shot empties the clip.
        enemy.currentAmmo = 1;
        Frames(1);
        Assert.True(enemy.models[1].activeSelf && !enemy.models[0].activeSelf);

        enemy.AttemptToAttack();
        // The second attack in the same frame must not fire: only one bullet appears and the ammo
        // stops at 0.
        enemy.AttemptToAttack();
        Assert.Equal(new Vector3(0, 0, 2), GameObject.FindGameObjectWithTag("Bullet").transform.position);
        Assert.Equal(0, enemy.currentAmmo);
        // Six frames outlast the 0.5 s fire rate at the step the timing tests rely on, so the next
        // attempt is allowed, and with an empty clip it asks the Animator to reload.
        Frames(6);
        enemy.AttemptToAttack();
        Assert.True(enemy.GetComponent<Animator>().GetBool("reload"));
        enemy.gameObject.SendMessage("Reload");
        // Reload refills to clipSize, 2.
        Assert.Equal(2, enemy.currentAmmo);

        enemy.DropWeapon();
        // The dropped item carries the gun's weaponID 1, and the enemy falls back to the fists in
        // slot 0.
        Assert.Equal(1, Object.FindObjectOfType<droppedItem>().currentId);
        Assert.True(enemy.models[0].activeSelf && !enemy.models[1].activeSelf);
        entityHealth target = Networked<entityHealth>("Target", new Vector3(0, 0, 2));
        Frames(6);
        enemy.AttemptToAttack();
        Frames(1);
        // Melee damage waits for meleeDelay 0.2: one frame after the swing the target is still at
        // 100, and after two more it has lost the fists' 10.
        Assert.Equal(100, target.health);
        Frames(2);
        Assert.Equal(90, target.health);

        enemy.PickupWeapon(gun);
        Assert.Equal(1, enemy.currentWeapon);
        Assert.True(enemy.models[1].activeSelf);
    }

    [Fact]
    public void TheBrainWalksToItsTargetAttacksWhatIsAheadAndTurnsOnAPlayerWhenHurt()
    {
        new GameObject("Ground").AddComponent<Collider>().size = new Vector3(100, 1, 100);
        // The second slot's item has a null weapon, so only the melee fists are usable.
        enemyNpcWeapon weapon = Armed(new weaponTemplate { melee = true, fireRate = 1 }, null);
        weapon.transform.position = new Vector3(0, 1.5f, 0);
        weapon.gameObject.AddComponent<NavMeshAgent>().speed = 2;
        weapon.gameObject.AddComponent<entityHealth>();
        enemyNpcBrain brain = weapon.gameObject.AddComponent<enemyNpcBrain>();
        brain.targetPos = new GameObject("Pyramid");
        brain.targetPos.transform.position = new Vector3(0, 1.5f, 10);
        // The player stands off to the side at x 5, not ahead, so the enemy only walks and must
        // not attack yet.
        playerMovement player = Networked<playerMovement>("Player", new Vector3(5, 1.5f, 0));
        Animator anim = weapon.GetComponent<Animator>();
        Frames(3);
        Assert.True(weapon.transform.position.z > 0);
        Assert.True(anim.GetBool("moving") && anim.GetBool("running") && !anim.GetBool("airborne"));
        Assert.False(anim.GetBool("fire"));

        // Moving the player 1.5 units straight ahead of the enemy puts it in striking range, which
        // turns on fire.
        player.transform.position = weapon.transform.position + new Vector3(0, 0, 1.5f);
        Frames(1);
        Assert.True(anim.GetBool("fire"));

        // After taking damage the brain's target switches from the pyramid to the player.
        weapon.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, 10f, Vector3.zero);
        Assert.Same(player.gameObject, brain.targetPos);
    }

    [Fact]
    public void TheStormShieldButtonSendsTroopsInWavesOnlyWhenTheLocalPlayerIsNear()
    {
        GameObject troop = new GameObject("Troop");
        troop.AddComponent<enemyNpcBrain>();
        troop.AddComponent<Animator>();
        troop.AddComponent<NavMeshAgent>();
        PhotonNetwork.Prefabs["Troop"] = Engine.Prefab(troop);
        expandStromShieldButton button = new GameObject("Button").AddComponent<expandStromShieldButton>();
        button.storm = new GameObject("Storm");
        button.cyclones = new[] { new GameObject("Cyclone"), new GameObject("Cyclone") };
        button.cyclones[1].transform.position = new Vector3(20, 0, 0);
        button.pyramid = new GameObject("Pyramid");
        button.pyramid.AddComponent<Animator>();
        // Two waves from the table: 2 troops at once, then 1 more after waitTime.
        button.table = new[] { new expandStromShieldButton.troop { name = "Troop", amt = 2 }, new expandStromShieldButton.troop { name = "Troop", amt = 1 } };
        button.waitTime = 1;
        button.storm.SetActive(false);
        playerMovement player = Networked<playerMovement>("Player", new Vector3(10, 0, 0));
        // At x 10 the player is too far from the button, so E does nothing.
        Frames(1, KeyCode.E);
        Assert.False(button.storm.activeSelf);

        player.transform.position = new Vector3(3, 0, 0);
        Frames(1, KeyCode.E);
        Assert.True(button.storm.activeSelf && button.cyclones[1].activeSelf);
        Assert.True(button.pyramid.GetComponent<Animator>().GetBool("change"));
        enemyNpcBrain[] troops = Object.FindObjectsOfType<enemyNpcBrain>();
        Assert.Equal(2, troops.Length);
        Assert.All(troops, t => Assert.Same(button.pyramid, t.targetPos));
        // Every troop of the first wave is spawned with z 0 and sent toward the pyramid.
        Assert.All(troops, t => Assert.Equal(0, t.transform.position.z));
        Frames(10);
        // Ten frames later, one waitTime, the second wave adds its single troop, making 3.
        Assert.Equal(3, Object.FindObjectsOfType<enemyNpcBrain>().Length);
        Assert.True(button.storm.activeSelf);
        Frames(10);
        // After ten more frames the storm and the cyclones are switched off again.
        Assert.False(button.storm.activeSelf || button.cyclones[0].activeSelf);
    }
}
