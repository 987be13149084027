/*
 * Moves the player's ball down the tunnel while the game runs, letting a touch drag or the
 * horizontal axis swing it around the pivot `t`, and clamps its x and y into a fixed box. Hitting
 * an object tagged "hurrdle" either fails the level when lives run out, or pauses movement while a
 * camera shake plays; the shake's completion callback resumes movement. Trigger enter and exit
 * events on tagged gate parts drive scoring, speed-ups, gem collection, colour changes and level
 * completion. Results are reported through GameManager statics and through SendMessage to the UI.
 * Colour changes use entries of the GameManager's levelsColorList in order.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Units per second along the ball's own forward axis. Each perfect pass adds 0.25 while the
    /// speed is 12 or less, so the speed tops out at 12.25.
    /// </summary>
    public float ballforwardSpeed = 2f;
    public float ballRotationSpeed = 150f;
    public float currentRotation;
    public float angle;
    public Vector3 scaleUpHurrdleEndValue;
    public ParticleSystem confetti, levelUpConfetti, trailParticle, ballBlast;
    public TrailRenderer trailLeft, trailright;
    public ParticleSystem p1, p2;
    public GameManager gm;
    public UiManager ui;
    
    public Transform t;
    public Text score, gems;
   
    /// <summary>
    /// True while steering and forward motion are allowed. It is cleared on a hurdle hit and set
    /// again by onCompleteTween.
    /// </summary>
    private bool isToStop=true;
    /// <summary>
    /// Blocks further hurdle hits from counting while a non-fatal hit's camera shake is still
    /// running.
    /// </summary>
    private bool isCollied;
    /// <summary>
    /// Set when the ball leaves a "perfectpass" part, then read and cleared when it leaves a
    /// "sensor".
    /// </summary>
    private bool isperfectPass = true;
    private Rigidbody rg;
    private bool gameOver;
    /// <summary>
    /// Together with the next three fields, this is the box that Update clamps the ball's x and y
    /// into on every frame.
    /// </summary>
    private float xMaxClamp= 0.6786405f;
    private float xMinClamp= -0.6786405f;
    private float yMinClamp = -0.871f;
    private float yMaxClamp = -0.4543346f;
    /// <summary>
    /// With one life, the first hurdle hit takes the level-failed branch. The non-fatal branch only
    /// runs when this starts above 1.
    /// </summary>
    private int lifes=1;
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the "Gems" key is absent.
        gems.text = PlayerPrefs.GetInt("Gems").ToString();
        gameOver = false;
        rg = GetComponent<Rigidbody>();
        // Tints the trail particles with the colour GameManager picked. The gradient keeps that
        // colour and full opacity across the whole lifetime.
        trailParticle.startColor = GameManager.color;
        var c = trailParticle.colorOverLifetime;
        Gradient g = new Gradient();
        g.SetKeys(new GradientColorKey[] { new GradientColorKey(GameManager.color, 0.0f), new GradientColorKey(GameManager.color, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
        c.color = g;
    }
    
    void Update()
    {
        if (GameManager.isGameStarted && isToStop)
        {
            // A touch drag takes priority. Without a moving touch, the horizontal axis is used
            // instead.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 touchDelta = Input.GetTouch(0).deltaPosition;
                 // The drag's x delta in pixels, divided by 5, scaled by frame time and speed,
                 // gives degrees for this frame. For example, 50 px at 0.02 s with speed 150 gives
                 // 10 × 0.02 × 150 = 30 degrees.
                 currentRotation = touchDelta.x / 5 * Time.deltaTime * ballRotationSpeed;

            }
            else
            {
                // The axis fallback turns at up to 120 degrees per second.
                currentRotation = Input.GetAxis("Horizontal") * 120f * Time.deltaTime;
            }

            // Orbits the ball around the pivot about the world z axis, so it slides around the
            // tunnel wall.
            transform.RotateAround(t.position, Vector3.forward, currentRotation);
            transform.Translate(Vector3.forward * Time.deltaTime * ballforwardSpeed);
            // The clamp runs after the rotation and translation so the ball cannot leave the box.
            // The z position is left free.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMinClamp, xMaxClamp), Mathf.Clamp(transform.position.y, yMinClamp, yMaxClamp), transform.position.z);

        }
    }

    public void OnCollisionEnter(Collision other)
    {
        // isCollied makes a second contact during the shake do nothing.
        if (other.gameObject.tag == "hurrdle"&& !isCollied)
        {
            lifes--;
            if (lifes <= 0)
            {
                // Freezes the ball, stops both steering and forward motion, and plays the blast at
                // the ball's current position.
                rg.isKinematic = true;
                isToStop = false;
                ballforwardSpeed =0f;
                ballBlast.gameObject.transform.position = gameObject.transform.position;
                carmeraShake();
                ballBlast.Play();
                AudioManager.instance.SoundHit();
                GameManager.isLevelFaild = true;
                gameObject.SetActive(false);
                // Hides the whole root object of the hurdle that was hit, along with the ball
                // itself.
                other.gameObject.transform.root.gameObject.SetActive(false);
                // SendMessage calls any method named levelFaild on the UI object's components.
                ui.SendMessage("levelFaild");
            }
            else
            {
                // The flags are cleared again by onCompleteTween once the 0.3 s shake ends.
                isCollied = true;
                AudioManager.instance.SoundHit();
                Vibration.Vibrate(100);
                isToStop = false;
                carmeraShake();
                // Turns off the first collider found on the hit hurdle or its children, so the
                // same hurdle cannot register again.
                other.gameObject.GetComponentInChildren<Collider>().enabled =false;
            }
        }
       
    }
    public void OnTriggerExit(Collider other)
    {
        
        // Every exit event is checked against all three tags, but one collider has only one tag.
        if (other.gameObject.tag == "perfectpass")
        {
            isperfectPass = true;
        }
        if (other.gameObject.tag == "sensor" )
        {
            // A perfect pass adds 2 to the score, speeds the ball up, and pulses the sensor's
            // parent: it scales up for 0.1 s and back down (yoyo, two loops). Any other sensor
            // exit adds 1.
            if (isperfectPass)
            {

                AudioManager.instance.SoundPerfectPass();
                other.gameObject.transform.parent.DOScale(scaleUpHurrdleEndValue, 0.1f).SetLoops(2, LoopType.Yoyo);
                isperfectPass = false;
                GameManager.score+=2;
                if (ballforwardSpeed <= 12)
                {
                    ballforwardSpeed += 0.25f;
                }
            }

            else
            {
                isperfectPass = false;
                GameManager.score++;
            }
          
           

        }
        // The level end sets the GameManager flags, plays both confetti effects, hides the object
        // named "LevelUpConfetti", adds 10 to hurrdleScore and tells the UI.
        if (other.gameObject.tag == "levelup")
        {
            GameManager.isLevelUp = true;
            confetti.transform.position = gameObject.transform.position;
            confetti.Play();  
            GameObject.Find("LevelUpConfetti").SetActive(false);
            AudioManager.instance.SoundLevelEnd();
            GameManager.hurrdleScore += 10;
            ui.SendMessage("levelCompleted");
            GameManager.levelCompleted = true;
            GameManager.instance.confetti.Play();
        }
       

    }
      
    public void OnTriggerEnter(Collider other)
    {
       if (other.gameObject.tag == "sensor")
        {
            // hurrdleScore counts sensors entered and is kept apart from score.
            GameManager.hurrdleScore++;
        }
        if (other.gameObject.tag == "colorChange")
        {
        }

        // Updates the saved gem count and hides the gem's mesh. The object is destroyed 1.5 s
        // later so its child particle effect can finish.
        if (other.gameObject.tag == "gem")
        {
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1);
            gems.text = PlayerPrefs.GetInt("Gems").ToString();
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            other.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            AudioManager.instance.SoundCoin();
            Destroy(other.gameObject, 1.5f);
        }
        if (other.gameObject.tag == "effect")
        {
            // Reads levelsColorList[0] for the particles before ballColorChange reads it again and
            // removes it, so these two calls must stay in this order.
            colorchangeParticleRipples(gm.levelsColorList[0]);
            p1.Play();
            p2.Play();
            ballColorChange();
           
        }

      

    }


    void carmeraShake()
    {
        // The follower is disabled so it does not overwrite the shake. The shake lasts 0.3 s, uses
        // a random strength from 0.5 to 0.8, vibrato 10 and randomness 50, and calls
        // onCompleteTween when done.
        Camera.main.GetComponent<CameraFollower>().enabled = false;
        Camera.main.DOShakePosition( 0.3f,Random.Range(0.5f,0.8f),10,50,false).OnComplete(onCompleteTween);
    }

    /// <summary>
    /// Restores movement and hit detection, and re-enables the camera follower.
    /// </summary>
    void onCompleteTween()
    {
            isToStop = true;
            isCollied = false;
        
        Camera.main.GetComponent<CameraFollower>().enabled =true;
    }


    /// <summary>
    /// Applies one colour to both ripple systems and the trail, using a constant opaque gradient
    /// over each particle's lifetime.
    /// </summary>
    void colorchangeParticleRipples(Color color)
    {
        p1.startColor = color;
        p2.startColor = color;
        trailParticle.startColor = color;
        var p1COL = p1.colorOverLifetime;
        var p2COL = p2.colorOverLifetime;
        var trailCol = trailParticle.colorOverLifetime;
        Gradient g = new Gradient();
        g.SetKeys(new GradientColorKey[] { new GradientColorKey(color,0.0f),new GradientColorKey(color,1.0f) },new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
        trailCol.color = g;
        p1COL.color = g;
        p2COL.color = g;

    }
    void ballColorChange()
    {
            AudioManager.instance.SoundColorChange();
        
        // Reading .material gives this renderer its own material instance, so the emission change
        // affects only the ball.
        var mat = GetComponent<MeshRenderer>().material;
        mat.SetColor("_EmissionColor", gm.levelsColorList[0]);
        // Consumes the colour queued by nextWaveColorChoose, so the next "effect" trigger reads
        // the following one.
        gm.levelsColorList.RemoveAt(0);
    }
    
}
