/*
 * Runs a stack-smashing ball game: Start picks a random set of four obstacle prefabs, takes the
 * level either from levelSelect's static fields or from PlayerPrefs, and stacks two pieces per
 * level plus eight under the rotator, ending with a finish piece. Update caps the upward speed
 * and, while the mouse is held, sets smash and drives the ball down. OnCollisionEnter then
 * branches on the tag: "enemy" pieces break for score or bounce the ball, a "plane" destroys the
 * ball when smashing, and "Finish" saves progress and shows the complete panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    public GameObject[] model;
    public GameObject finish;
    public GameObject retry;
    public GameObject complete;
    public GameObject winParticle;
    public GameObject crushes;
    public GameObject playerParticles;
    GameObject temp;
    GameObject temp1;
    Rigidbody rb;
    float i;
    int j, k, m;
    int maxIndex = 1;
    /// <summary>
    /// Combo run, reset only when the ball lands on a plane without smashing; each smash adds the
    /// run to score, so three smashes in a row add 1+2+3=6.
    /// </summary>
    int count;
    int score;
    int level;
    public Text l;
    public Text Score;
    /// <summary>
    /// True between mouse down and mouse up; decides whether contacts break pieces or bounce the
    /// ball.
    /// </summary>
    bool smash;
    bool single;
    /// <summary>
    /// Cleared on the first Finish contact so the win branch runs once.
    /// </summary>
    bool go = true;
    public Material planeMat;
    public Material baseMat;
    public GameObject[] prefab = new GameObject[4];
    Animator anim;
    AudioSource sound;
    public AudioClip fall;
    public AudioClip win;
    public AudioClip bounce;
    public AudioClip destroy;

    // Start is called before the first frame update
    void Start()
    {
        // Must run before the stacking loop so prefab already holds the chosen set.
        ModelSelection();

        if (levelSelect.call)
        {
            
            // Button names are 1-based, so subtracting 1 gives the same 0-based level that
            // PlayerPrefs stores.
            level = int.Parse(levelSelect.level) - 1;
            l.text = "LEVEL " + (level + 1);
        }
        else
        {
            level = PlayerPrefs.GetInt("level");
            l.text = "LEVEL " + (level + 1);
        }

        sound = GetComponent<AudioSource>();
        anim = transform.GetComponentInChildren<Animator>();
        // The materials are shared assets, so this recolours every object using them; the base
        // colour is the plane colour with grey added per channel.
        planeMat.color = Random.ColorHSV(0, 1, .5f, 1, 1, 1);
        baseMat.color = planeMat.color + Color.grey;
        rb = GetComponent<Rigidbody>();

        // For level 0, i runs 0, -0.5, ..., -3.5, giving eight pieces, and the loop stops at i =
        // -4; each extra level adds two pieces.
        for (i = 0; i > -level - 4; i -= .5f)
        {
            // Random.Range excludes its max, so levels up to 20 use prefab 0-1, up to 50 use 0-2,
            // and all above use all four.
            if (level <= 20)
            {
                temp1 = Instantiate(prefab[Random.Range(0, 2)]);
            }

            if(level > 20 && level <= 50)
            {
                temp1 = Instantiate(prefab[Random.Range(0, 3)]);
            }

            if(level > 50)
            {
                temp1 = Instantiate(prefab[Random.Range(0, 4)]);
            }
           
          

            temp1.transform.position = new Vector3(0, i - .01f, 0);
            // With steps of 0.5, i * 8 turns each piece 4 degrees further than the one above,
            // forming a spiral; parenting to the rotator makes them turn together.
            temp1.transform.eulerAngles = new Vector3(0, i * 8, 0);
            temp1.transform.parent = FindObjectOfType<rotator>().transform;
        }

        temp = Instantiate(finish);
        // i holds the first value past the loop, so the finish sits half a unit below the last
        // piece.
        temp.transform.position = new Vector3(0, i, 0);
        temp.transform.eulerAngles = new Vector3(0, 0, 0);
        temp.transform.parent = FindObjectOfType<rotator>().transform;
    }

    void Update()
    {
        if (Input.GetKeyDown("b"))
        {
            Debug.Break();
        }
        if (Input.GetKeyDown("c"))
        {
            ColourChange();
        }
        // Caps the upward speed at 5, which also limits the launch from the Finish branch.
        if (rb.velocity.y > 5)
        {
            rb.velocity = new Vector3(rb.velocity.x, 5, rb.velocity.z);
        }

        if (Input.GetMouseButtonDown(0))
        {
            smash = true;
            anim.Play("fall");
            sound.clip = fall;
            sound.Play();
            sound.loop = true;
        }
        if (Input.GetMouseButton(0))
        {
            // Sets the speed directly every frame, about -11.7 at 60 fps (700 times deltaTime), so
            // it depends on frame time.
            rb.velocity = new Vector3(0, -100 * Time.deltaTime * 7, 0);
        }
        if (Input.GetMouseButtonUp(0))
        {
            smash = false;
            sound.loop = false;

        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "enemy")
        {
            if (smash)
            {
                temp = Instantiate(crushes);
                temp.transform.position = new Vector3(0, collision.transform.position.y, 0);
                temp.transform.eulerAngles = new Vector3(-90, 0, 0);
                // Destroys the parent so the whole piece goes, not just the touched part.
                Destroy(collision.transform.parent.gameObject);

                count++;
                score += count;
                Score.text = "SCORE " + score;
            }
            else
            {

                anim.Play("player");
                sound.clip = bounce;
                sound.Play();
                // Bounce speed is 250 times deltaTime, about 4.2 at 60 fps, under the cap of 5.
                rb.velocity = new Vector3(0, 50 * Time.deltaTime * 5, 0);
            }
        }


        if (collision.gameObject.tag == "plane")
        {
            if (smash)
            {
                temp = Instantiate(playerParticles);

                temp.transform.position = new Vector3(0, collision.transform.position.y, -1.5f);
                temp.transform.eulerAngles = new Vector3(-90, 0, 0);

                sound.clip = destroy;
                sound.Play();
                // The destroy is deferred to the end of the frame, so the retry panel is still
                // shown.
                Destroy(gameObject);
                retry.SetActive(true);
            }
            else
            {
                count = 0;
                anim.Play("player");
                sound.clip = bounce;
                sound.Play();
                rb.velocity = new Vector3(0, 50 * Time.deltaTime * 5, 0);
            }
        }

        if (collision.gameObject.tag == "Finish" && go)
        {
            go = false;
            // Clearing call makes a later Start take the level from PlayerPrefs.
            levelSelect.call = false;
            anim.Play("player");
            sound.clip = win;
            sound.Play();
            rb.velocity = new Vector3(0, 100 * Time.deltaTime * 10, 0);

            temp = Instantiate(winParticle);
            temp.transform.position = new Vector3(0, collision.transform.position.y + 2, 0);
            temp.transform.eulerAngles = new Vector3(-90, 0, 0);
            // This keeps the furthest 0-based level to play, which Start reads when no level was
            // picked.
            PlayerPrefs.SetInt("level", System.Math.Max(level + 1, PlayerPrefs.GetInt("level")));
            restart();
            Destroy(transform.GetChild(0).gameObject);
        }
    }
    void check()
    {
        if (rb.velocity == new Vector3(0, 0, 0))
        {
            rb.velocity = new Vector3(0, 50 * Time.deltaTime * 5, 0);
        }
    }
    void restart()
    {
        complete.SetActive(true);
    }

    void ColourChange()
    {

        planeMat.color = Random.ColorHSV(0, 1, .5f, 1, 1, 1);
        baseMat.color = planeMat.color + Color.grey;
    }

    void ModelSelection()
    {
        
        // The int Random.Range excludes 6, giving 0 to 5; case n copies model[4n] to model[4n+3],
        // so case 2 copies model[8] to model[11], and case 4 needs at least 20 models.
        switch (Random.Range(0, 6))
        {
            case 0:
                for (int i = 0; i <= 3; i++)
                {
                    prefab[i] = model[i];
                }
                break;
            case 1:
                for (int i = 0; i <= 3; i++)
                {
                    prefab[i] = model[i + 4];
                }

                break;
            case 2:
                for (int i = 0; i <= 3; i++)
                {
                    prefab[i] = model[i + 8];
                }

                break;

            case 3:
                for (int i = 0; i <= 3; i++)
                {
                    prefab[i] = model[i + 12];
                }

                break;
            case 4:
                for (int i = 0; i <= 3; i++)
                {
                    prefab[i] = model[i + 16];
                }
                break;
        }
    }
}
