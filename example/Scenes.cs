/*
 * Builds in code the objects of the game's scenes, as their scene files would hold them: the
 * scripts of src/ with their fields set, the tags that they look up, prefabs for the spells and
 * effects, and blank placeholder objects, audio and text for the rest.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;

public static class Scenes
{
    /// <summary>An object of the scene, or a prefab, with the given components.</summary>
    public static GameObject Make(string name, string tag, bool prefab, params Type[] components)
    {
        GameObject gameObject = prefab ? Host.Prefab(name) : new GameObject(name);
        gameObject.tag = tag;
        foreach (Type type in components)
        {
            gameObject.AddComponent(type);
        }
        return gameObject;
    }

    /// <summary>Fills each empty field of an engine type with a blank object named after it.</summary>
    public static T Wire<T>(T script) where T : Component
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (field.GetValue(script) == null && type.Assembly == typeof(GameObject).Assembly && !type.IsArray)
            {
                GameObject blank = new GameObject(field.Name);
                field.SetValue(script, type == typeof(GameObject) ? blank : type == typeof(Transform) ? blank.transform : blank.AddComponent(type));
            }
        }
        return script;
    }

    public static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }

    public static AudioSource Audio(string name)
    {
        return Make(name, "Untagged", false, typeof(AudioSource)).GetComponent<AudioSource>();
    }

    /// <summary>A spell prefab that flies forward and is tagged as its kind.</summary>
    public static GameObject Spell(string tag)
    {
        GameObject spell = Make(tag, tag, true, typeof(Rigidbody), typeof(Collider), typeof(AudioSource));
        VFXTravel travel = spell.AddComponent<VFXTravel>();
        travel.travelSpeed = 10f;
        travel.destroyTime = 3f;
        travel.destroyAudio = spell.GetComponent<AudioSource>();
        travel.destroyObject = Make(tag + "Effect", "Untagged", true);
        return spell;
    }

    /// <summary>The Menu scene, with the pages that only its Start or buttons show held hidden.</summary>
    public static MenuScript Menu()
    {
        MenuScript menu = Wire(Make("Menu", "Untagged", false).AddComponent<MenuScript>());
        foreach (GameObject page in new[] { menu.houseSortingTab, menu.houseQuestion01, menu.houseQuestion02, menu.houseQuestion03, menu.houseQuestion04,
            menu.houseQuestion05, menu.houseResults, menu.unlockModeObject, menu.selectWaveLevelTab, menu.selectFallLevelTab, menu.selectHighscoreObject })
        {
            page.SetActive(false);
        }
        return menu;
    }

    /// <summary>The camera, the swipe reader and the player's wand with its shield.</summary>
    public static WandController Wand()
    {
        Make("Main Camera", "MainCamera", false, typeof(Camera), typeof(CameraShake));
        Make("SwipeManager", "Untagged", false, typeof(SwipeManager));
        GameObject wandObject = Make("Wand", "Player", false, typeof(Rigidbody), typeof(Animator), typeof(Collider));
        GameObject shield = Make("Shield", "Untagged", false, typeof(Collider));
        Wire(shield.AddComponent<ShieldScript>()).playerPosition = wandObject;
        shield.SetActive(false);
        WandController wand = wandObject.AddComponent<WandController>();
        wand.launchObject = Spell("PlayerAttackSpell");
        wand.launchStunObject = Spell("PlayerStunSpell");
        wand.shieldObject = shield;
        wand.shieldWait = 1f;
        wand.hpPlayer = 5;
        wand.speed = 5f;
        wand.xMin = -2f;
        wand.xMax = 2f;
        return Wire(wand);
    }

    /// <summary>An enemy (EnemyScript, EnemyWave, EnemyStand or EnemyFall) with its shield.</summary>
    public static T Enemy<T>(int hp, bool prefab) where T : MonoBehaviour
    {
        GameObject enemyObject = Make("Enemy", "Enemy", prefab, typeof(Rigidbody), typeof(Animator), typeof(NavMeshAgent), typeof(Collider));
        enemyObject.transform.position = new Vector3(0f, 0f, 10f);
        GameObject shield = Make("EnemyShield", "EnemyShield", false, typeof(Collider));
        Wire(shield.AddComponent<EnemyShield>());
        shield.SetActive(false);
        T enemy = enemyObject.AddComponent<T>();
        Set(enemy, "hpEnemy", hp);
        Set(enemy, "timeBetweenBullets", 2f);
        Set(enemy, "stunWait", 1f);
        Set(enemy, "shieldWait", 1f);
        Set(enemy, "launchObject", Spell("EnemyAttackSpell"));
        Set(enemy, "launchStunObject", Spell("EnemyStunSpell"));
        Set(enemy, "shieldObject", shield);
        Set(enemy, "attackSpellAudio", new[] { Audio("AttackAudio"), Audio("StunAudio"), Audio("ShieldAudio") });
        return Wire(enemy);
    }

    /// <summary>A level controller tagged GameController, with the wand and two patrol points.</summary>
    public static T Controller<T>(WandController wand) where T : MonoBehaviour
    {
        Transform pointB = new GameObject("PatrolPointB").transform;
        pointB.position = new Vector3(2f, 0f, 10f);
        T controller = Make("GameController", "GameController", false).AddComponent<T>();
        Set(controller, "wand", wand);
        Set(controller, "patrolPointsFromSpawnManager", new[] { new GameObject("PatrolPointA").transform, pointB });
        return Wire(controller);
    }

    /// <summary>A battle or stand level: the wand, the next-level bar and the enemies.</summary>
    public static TController Battle<TController, TEnemy>(int enemies, int hp) where TController : MonoBehaviour where TEnemy : MonoBehaviour
    {
        WandController wand = Wand();
        Make("NextLevelBar", "NextLevelBar", false);
        for (int i = 0; i < enemies; i++)
        {
            Enemy<TEnemy>(hp, false);
        }
        return Controller<TController>(wand);
    }

    /// <summary>A swipe with the first touch, over two frames.</summary>
    public static void Swipe(Vector2 from, Vector2 to)
    {
        Input.touches.Add(new Touch { position = from, phase = TouchPhase.Began });
        Host.Frame();
        Input.touches.Add(new Touch { position = to, phase = TouchPhase.Ended });
        Host.Frame();
    }
}
