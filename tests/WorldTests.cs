/*
 * Drives world components through EngineHost triggers and frames: interaction zones, bullet and
 * direct damage on destructibles, death with drops and respawn, item drops and pickups for armour
 * and ammunition, and explosion damage routed by collider. Each test sets fields by name before
 * the first Frame, then fires OnTriggerEnter, OnTriggerStay or OnTriggerExit with a collider and
 * checks counters, health, armour or ammunition.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void InteractibleFiresEnterAndExitForThePlayerOnlyUntilUsed()
    {
        var zone = new GameObject("Console");
        var interactible = zone.AddComponent<InteractibleObject>();
        int entered = 0, exited = 0;
        EngineHost.Set(interactible, "onEnter", Event(() => entered++));
        EngineHost.Set(interactible, "onExit", Event(() => exited++));
        // The events are wired before the first frame runs the components.
        EngineHost.Frame();

        // A collider that is not the player's must fire neither event.
        EngineHost.Trigger(zone, "OnTriggerEnter", Add<BoxCollider>("Enemy craft"));
        Assert.Equal(0, entered);
        EngineHost.Trigger(zone, "OnTriggerEnter", playerCollider);
        EngineHost.Trigger(zone, "OnTriggerExit", playerCollider);
        Assert.Equal((1, 1), (entered, exited));

        // With activate set, a stay inside the zone marks it used; later enters and exits then
        // leave both counts at 1.
        player.activate = true;
        EngineHost.Trigger(zone, "OnTriggerStay", playerCollider);
        Assert.True(interactible.hasBeenInteractedWith);
        EngineHost.Trigger(zone, "OnTriggerEnter", playerCollider);
        EngineHost.Trigger(zone, "OnTriggerExit", playerCollider);
        Assert.Equal((1, 1), (entered, exited));
    }

    /// <summary>
    /// Builds a BulletController with its projectileDamage set and returns its capsule collider,
    /// which is what the trigger calls take.
    /// </summary>
    static Collider Bullet(float damage)
    {
        var bullet = Add<BulletController>("Bullet");
        EngineHost.Set(bullet, "projectileDamage", damage);
        return bullet.gameObject.AddComponent<CapsuleCollider>();
    }

    [Fact]
    public void BulletDamageIsIgnoredInsideTheInvincibilityWindow()
    {
        var target = Destructible("Target");
        var bullet = Bullet(30f);
        EngineHost.Frame();

        // The second hit in the same moment is dropped, so health reads 100 - 30 = 70; after 6
        // frames from Play(0.1f) a third hit lands and leaves 40.
        EngineHost.Trigger(target.gameObject, "OnTriggerEnter", bullet);
        EngineHost.Trigger(target.gameObject, "OnTriggerEnter", bullet);
        Assert.Equal(70f, target.Health);
        Play(0.1f);
        EngineHost.Trigger(target.gameObject, "OnTriggerEnter", bullet);
        Assert.Equal(40f, target.Health);
    }

    [Fact]
    public void DeathHidesCountsOnceDropsAndRespawnsWithItsHealth()
    {
        var parent = PickupPrefabs();
        var target = Destructible("Target");
        var model = new GameObject("Model");
        EngineHost.Set(target, "objectModel", model);
        EngineHost.Set(target.gameObject.AddComponent<ItemDrops>(), "itemDrops", new Drops { apRepairKit = true, apRepairKitDropRate = 1f });
        EngineHost.Frame();

        // A 100-damage bullet kills the target; within a second it is hidden, its renderer and
        // collider are off, the stats count one destruction and, at a drop rate of 1, one pickup
        // sits under the parent.
        EngineHost.Trigger(target.gameObject, "OnTriggerEnter", Bullet(100f));
        Play(1f);
        Assert.False(target.IsAlive);
        Assert.False(model.activeSelf);
        Assert.False(target.GetComponent<MeshRenderer>().enabled);
        Assert.False(target.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, stats.ObjectsDestroyed);
        Assert.Equal(1, Count(parent));

        // After 9.5 more seconds the target has respawned with its collider on and its full health
        // of 100.
        Play(9.5f);
        Assert.True(target.IsAlive);
        Assert.True(target.GetComponent<BoxCollider>().enabled);
        Assert.Equal(100f, target.Health);
    }

    [Fact]
    public void DestroyOnDeathRemovesTheObject()
    {
        var target = Destructible("Target");
        EngineHost.Set(target, "respawns", false);
        EngineHost.Set(target, "destroyOnDeath", true);
        EngineHost.Frame();
        // The object is gone by the next frame; target == null relies on Unity's comparison for
        // destroyed objects.
        target.DoDamage(100f);
        EngineHost.Frame();
        Assert.True(target == null);
    }

    [Fact]
    public void AnApKitDropsAtHeightOneUnderThePickupParentWithItsTypeAndValue()
    {
        var parent = PickupPrefabs();
        var drops = Add<ItemDrops>("Crate");
        drops.transform.position = new Vector3(3f, 7f, 4f);
        EngineHost.Set(drops, "itemDrops", new Drops { apRepairKit = true, apRepairKitDropRate = 1f, apRepairKitValue = 0.3f });
        EngineHost.Frame();

        // The crate sits at y = 7, yet the kit is expected at (3, 1, 4): same x and z, height
        // fixed at 1.
        drops.ItemDrop();
        var kit = EngineHost.objects.Find(o => o.transform.parent == parent.transform);
        Assert.Equal(new Vector3(3f, 1f, 4f), kit.transform.position);
        player.armourPoints = 50f;
        EngineHost.Frame();
        // A value of 0.3 restores 30 of 100, taking armour from 50 to 80.
        EngineHost.Trigger(kit, "OnTriggerEnter", playerCollider);
        Assert.Equal(80f, player.armourPoints);
    }

    [Fact]
    public void LowArmourBoostsTheApKitRate()
    {
        var parent = PickupPrefabs();
        var drops = Add<ItemDrops>("Crate");
        EngineHost.Set(drops, "itemDrops", new Drops { apRepairKit = true, apRepairKitDropRate = 0.75f });
        player.armourPoints = 25f;
        EngineHost.Frame();

        // At 25 armour every one of 40 calls must drop a kit, which a 0.75 rate alone would not
        // make certain.
        for (int i = 0; i < 40; i++)
            drops.ItemDrop();
        Assert.Equal(40, Count(parent));
    }

    [Fact]
    public void RepairKitRepairsADamagedPlayerOnlyAndIsUsedUp()
    {
        var kit = Add<Item>("AP Repair Kit");
        kit.Initialize(Item.ItemType.ApRepairKit, 0.2f);
        EngineHost.Frame();

        // At full armour the kit leaves armour at 100 and still exists after the next frame.
        EngineHost.Trigger(kit.gameObject, "OnTriggerEnter", playerCollider);
        EngineHost.Frame();
        Assert.True(kit);
        Assert.Equal(100f, player.armourPoints);

        // Armour 90 plus 0.2 of 100 would be 110 but stays at 100, and the kit is gone after the
        // following frame.
        player.DoDamage(10f);
        EngineHost.Trigger(kit.gameObject, "OnTriggerEnter", playerCollider);
        Assert.Equal(100f, player.armourPoints);
        EngineHost.Frame();
        Assert.False(kit);
    }

    static PlayerWeapon Weapon(GameObject owner, int current, int maximum)
    {
        var weapon = owner.AddComponent<PlayerWeapon>();
        EngineHost.Set(weapon, "currentAmmunition", current);
        EngineHost.Set(weapon, "maximumAmmunition", maximum);
        return weapon;
    }

    [Fact]
    public void AmmoPackClampsToTheMaximumOrAddsItsRoundedShare()
    {
        player.primaryWeapon = Weapon(player.gameObject, 80, 100);
        player.secondaryWeapon = Weapon(player.gameObject, 2, 8);
        var primary = Add<Item>("Primary Ammo Pack");
        primary.Initialize(Item.ItemType.PrimaryAmmoPack, 0.5f);
        var secondary = Add<Item>("Secondary Ammo Pack");
        secondary.Initialize(Item.ItemType.SecondaryAmmoPack, 0.3f);
        EngineHost.Frame();

        // Primary: 80 + 0.5 × 100 = 130 clamps to 100. Secondary: 0.3 × 8 = 2.4 rounds to 2,
        // giving 2 + 2 = 4.
        EngineHost.Trigger(primary.gameObject, "OnTriggerEnter", playerCollider);
        EngineHost.Trigger(secondary.gameObject, "OnTriggerEnter", playerCollider);
        Assert.Equal(100, player.primaryWeapon.CurrentAmmunition);
        Assert.Equal(4, player.secondaryWeapon.CurrentAmmunition);
    }

    [Fact]
    public void ExplosionDamagesWhateverHealthTheColliderCarries()
    {
        var explosion = new ExplosionDoDamage();
        var target = Destructible("Target");
        var enemy = Add<EnemyBehaviour>("Enemy craft");

        // SendDamage returns true when the collider's object carries player armour, an
        // ObjectHealth or an enemy, and takes the amount off: 10, 20 and 30 from 100 each.
        Assert.True(explosion.SendDamage(playerCollider, 10f, true));
        Assert.True(explosion.SendDamage(target.GetComponent<Collider>(), 20f));
        Assert.True(explosion.SendDamage(enemy.gameObject.AddComponent<BoxCollider>(), 30f, true));
        Assert.Equal((90f, 80f, 70f), (player.armourPoints, target.Health, enemy.armourPoints));

        // A collider with no such component, or null, returns false whatever the last argument.
        Assert.False(explosion.SendDamage(Add<BoxCollider>("Rock"), 10f, true));
        Assert.False(explosion.SendDamage(null, 10f));
        Assert.False(explosion.SendDamage(null, 10f, true));
    }
}
