/*
 * Each input line is one command applied to the live scene, followed by one frame that calls
 * Update everywhere, clears one-frame input and prints a status line. The layouts go to
 * SceneManager before the menu loads. The game layout keeps the tower, ball, texts and panels in
 * static fields, which the scene 2 status line and Hit read afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does the engine's part: lays out the three scenes with blank placeholders for the art, and turns
// typed commands into frames, touches and collisions.
public static class Program
{
    // Assets are made before the first scene loads, so no scene holds them.
    static readonly GameObject[] models = Enumerable.Range(0, 20).Select(n => Ring()).ToArray();
    static readonly GameObject finish = Tagged("finish", "Finish"), particle = new GameObject("particle");
    static readonly Material planeMat = new Material(), baseMat = new Material();
    static Transform tower;
    static Rigidbody ball;
    static Text level, score;
    static GameObject retry, complete;

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        // Indexed by build number: 0 is an empty menu, 1 the level list, 2 the game; any other
        // number given to load throws.
        SceneManager.layouts = new Action[] { () => new GameObject("menu"), LevelSelect, Game };
        SceneManager.LoadScene(0);
        // The frame runs in the loop's step, so every line, even an unknown command, gets exactly
        // one frame and status line; the end of input stops the loop.
        for (string line; (line = input.ReadLine()) != null; Frame())
        {
            // The added space guarantees two parts: "down" becomes "down " and splits into "down"
            // and an empty argument.
            string[] words = (line + " ").Split(' ', 2);
            string argument = words[1].Trim();
            switch (words[0])
            {
                case "load": SceneManager.LoadScene(int.Parse(argument)); break;
                case "click": Click(argument); break;
                case "back": Object.FindObjectOfType<levelSelect>()?.back(); break;
                // down sets both the one-frame press and the held state; up drops the hold and
                // raises the one-frame release.
                case "down": Input.mouseDown = Input.mouse = true; break;
                case "up": Input.mouse = false; Input.mouseUp = true; break;
                case "key": Input.keyDown = argument; break;
                case "hit": Hit(argument); break;
                case "ad": Object.FindObjectOfType<Reklamlar>()?.ReklamGoster(); break;
            }
        }
    }

    static void Frame()
    {
        foreach (Transform transform in Object.FindObjectsOfType<Transform>())
        {
            transform.gameObject.SendMessage("Update");
        }
        // Cleared after the Update pass, so a key, press or release is seen in exactly one frame,
        // while the held mouse state lasts until up.
        Input.keyDown = null;
        Input.mouseDown = Input.mouseUp = false;
        int scene = SceneManager.GetActiveScene().buildIndex;
        string line = $"scene {scene}, saved level {PlayerPrefs.GetInt("level")}";
        if (scene == 2)
        {
            Color colour = planeMat.color;
            // Invariant formatting prints decimals with a dot on any culture; rings subtracts one
            // because the finish stays a child of the tower after the rings.
            line += FormattableString.Invariant($", {level.text}, {score.text}, rings {tower.childCount - 1}, speed {ball.velocity.y:0.##}, tower {tower.eulerAngles.y:0.##}, colour {colour.r:F2} {colour.g:F2} {colour.b:F2}")
                + (retry.activeSelf ? ", RETRY" : "") + (complete.activeSelf ? ", COMPLETE" : "");
        }
        Console.WriteLine(line);
    }

    static void Click(string name)
    {
        levelSelect select = Object.FindObjectOfType<levelSelect>();
        Button button = select?.allLevels.FirstOrDefault(b => b.name == name);
        // A missing button gives null == false, which is false, so unknown names and scenes
        // without the list fall through silently.
        if (button?.interactable == false)
        {
            Console.WriteLine("locked");
        }
        else if (button != null)
        {
            // Selecting the button first mirrors a real click, which selects it in the event
            // system before its handler runs.
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            select.buttonClick();
        }
    }

    static void Hit(string tag)
    {
        player hero = Object.FindObjectOfType<player>();
        if (hero == null)
        {
            return;
        }
        // Rings are parented top down before the finish, so the first child is the topmost ring left.
        Transform top = tower.GetChild(0);
        // The segment and plate are searched before the ring itself; once no ring is left the
        // finish is child 0, so appending top lets "hit Finish" match.
        GameObject target = Enumerable.Range(0, top.childCount).Select(n => top.GetChild(n).gameObject).Append(top.gameObject).FirstOrDefault(o => o.tag == tag);
        if (target == null)
        {
            Console.WriteLine("nothing there");
        }
        else
        {
            hero.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
        }
    }

    static void LevelSelect()
    {
        levelSelect select = new GameObject("levels").AddComponent<levelSelect>();
        select.allLevels = new Button[200];
        for (int n = 0; n < 200; n++)
        {
            GameObject button = new GameObject("button");
            button.transform.parent = select.transform;
            new GameObject("label").AddComponent<Text>().transform.parent = button.transform;
            select.allLevels[n] = button.AddComponent<Button>();
        }
    }

    static void Game()
    {
        rotator spin = new GameObject("tower").AddComponent<rotator>();
        // At the fixed sixtieth-second step, 60 turns the tower one degree per frame.
        spin.speed = 60;
        tower = spin.transform;
        GameObject body = new GameObject("player");
        ball = body.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>();
        GameObject model = new GameObject("ball");
        model.AddComponent<Animator>();
        model.transform.parent = body.transform;
        player hero = body.AddComponent<player>();
        hero.model = models;
        hero.prefab = models.Take(4).ToArray();
        hero.finish = finish;
        hero.winParticle = hero.crushes = hero.playerParticles = particle;
        hero.retry = retry = new GameObject("retry");
        hero.complete = complete = new GameObject("complete");
        retry.SetActive(false);
        complete.SetActive(false);
        hero.l = level = new GameObject("level").AddComponent<Text>();
        hero.Score = score = new GameObject("score").AddComponent<Text>();
        score.text = "SCORE 0";
        hero.planeMat = planeMat;
        hero.baseMat = baseMat;
        hero.fall = Clip("fall");
        hero.win = Clip("win");
        hero.bounce = Clip("bounce");
        hero.destroy = Clip("destroy");
        new GameObject("ads").AddComponent<Reklamlar>();
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Gives each ring one "enemy" segment and one "plane" plate, the two tags Hit looks for; the
    /// ring itself has no tag.
    /// </summary>
    static GameObject Ring()
    {
        GameObject ring = new GameObject("ring");
        Tagged("segment", "enemy").transform.parent = ring.transform;
        Tagged("black plate", "plane").transform.parent = ring.transform;
        return ring;
    }

    static GameObject Tagged(string name, string tag)
    {
        GameObject tagged = new GameObject(name);
        tagged.tag = tag;
        return tagged;
    }
}
