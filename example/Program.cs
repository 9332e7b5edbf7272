/*
 * The start: does Unity's part for one run of the game. It builds the Menu scene, presses the
 * menu's buttons as a player would, loads Level01, swipes up, hands the spell's contact with the
 * enemy over as the physics would, wins the level and loads the next one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Host.Reset("Menu");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("Scene loaded: " + scene.name);
            if (scene.name == "Level01")
            {
                Scenes.Battle<Level01GameController, EnemyScript>(1, 1);
            }
        };

        MenuScript menu = Scenes.Menu();
        Host.Frame();
        Console.WriteLine("Menu: house quiz shown: " + menu.houseSortingTab.activeSelf);
        menu.SelectModeButton();
        Console.WriteLine("Select mode: " + menu.selectModeCurrentPlayerLevel.text);
        menu.Level01Select();
        Host.Frame();
        Host.Frame();

        Level01GameController controller = GameObject.FindWithTag("GameController").GetComponent<Level01GameController>();
        EnemyScript enemy = GameObject.FindWithTag("Enemy").GetComponent<EnemyScript>();
        Console.WriteLine("Enemies: " + controller.amountOfEnemies + ", enemy hp: " + enemy.hpEnemy);

        Scenes.Swipe(new Vector2(540f, 300f), new Vector2(540f, 900f));
        GameObject spell = GameObject.FindWithTag("PlayerAttackSpell");
        Console.WriteLine("Swipe up cast: " + spell.name);
        Host.Contact(spell, enemy.gameObject);
        Console.WriteLine("Enemy hp after the hit: " + enemy.hpEnemy);
        Host.Frame();
        Host.Frame();

        Console.WriteLine("Level won: " + controller.nextLevelButton.activeSelf + ", level score: " + controller.scoreText.text);
        Console.WriteLine("Xp: " + PlayerPrefs.GetInt("CurrentXpPlayer") + ", money: " + PlayerPrefs.GetInt("CurrentMoneyPlayer"));
        controller.LoadNextLevel();
        Host.Frame();
        Console.WriteLine("Next scene: " + SceneManager.GetActiveScene().name);
    }
}
