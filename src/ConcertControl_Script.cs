/*
 * Runs a band minigame from button presses. Each press picks a mode, restarts the guitar animator
 * in a matching pose, and plays a sound chosen from the stick direction or at random; dedusAnim,
 * somsAnim and pongAnim are animated for their instruments. Update reads input and sets
 * currentMode. PlayAudio then reads the stick into concertFacing and sends the mode to one of the
 * Set…Clip helpers. Every note also passes through DropletNPC_Function, which counts notes and
 * switches on one more audience member at each threshold. Each on-screen button prompt is shown on
 * enable and hidden the first time its input is used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ORKFramework;


public class ConcertControl_Script : MonoBehaviour
{


  



    public GameObject returnSprite;
    public GameObject guitShiftSprite;
    public GameObject guitArrowSprite;
    public GameObject gongSprite;
    public GameObject drumSprite;
    public GameObject singSprite;
    public GameObject keysSprite;

    /// <summary>
    /// Count of notes played on every instrument. It is never reset here, so revealed audience
    /// members stay revealed and the count keeps rising past the last threshold.
    /// </summary>
    private int dropletCounter;
    public GameObject dropletNPC_1;
    public GameObject dropletNPC_2;
    public GameObject dropletNPC_3;
    public GameObject dropletNPC_4;
    /// <summary>
    /// Note counts at which droplet NPCs 1 to 4 appear. They are checked by equality, so each one
    /// fires exactly once as the counter passes through it.
    /// </summary>
    private int dropletThreshold_1 = 30;
    private int dropletThreshold_2 = 60;
    private int dropletThreshold_3 = 90;
    private int dropletThreshold_4 = 120;


    public Animator guitarAnim;
    public Animator dedusAnim;
    public Animator somsAnim;
    public Animator pongAnim;


    public AudioSource guitarSource1;
    public AudioSource guitarSource2;
    public AudioSource guitarSource3;
    public AudioSource drumSource;
    public AudioSource gongSource;
    public AudioSource singSource;
    public AudioSource singSource2;
    public AudioSource singSource3;
    public AudioSource synthSource;



    /// <summary>
    /// Numpad-style direction from the last SetFacing call: 0 is neutral, 8 up, 2 down, 4 left, 6
    /// right, and 7, 9, 1 and 3 are the diagonals. It selects the strum and solo clip.
    /// </summary>
    private int concertFacing;
    /// <summary>
    /// Current action: 0 idle, 1 strum, 2 solo, 3 drum, 4 gong, 5 sing, 6 keys. These differ from
    /// the animator's ModeNumber, where drum and gong share 3, sing is 4 and keys is 5.
    /// </summary>
    private int currentMode;
    private int xRaw;
    private int yRaw;
    private int inputQuantity;


    public float guitarVolume;

    // Guitar Sounds
    public AudioClip guitar1Clip;
    public AudioClip guitar2Clip;

    // Guitar Notes
        // Strum
        public AudioClip strum0_A;
        public AudioClip strum0_B;
        public AudioClip strum1_A;
        public AudioClip strum1_B;
        public AudioClip strum2_A;
        public AudioClip strum2_B;
        public AudioClip strum3_A;
        public AudioClip strum3_B;
        public AudioClip strum4_A;
        public AudioClip strum4_B;
        public AudioClip strum5_A;
        public AudioClip strum5_B;
        public AudioClip strum6_A;
        public AudioClip strum6_B;
        public AudioClip strum7_A;
        public AudioClip strum7_B;
        public AudioClip strum8_A;
        public AudioClip strum8_B;
        public AudioClip strum9_A;
        public AudioClip strum9_B;

        // Solo
        public AudioClip solo1_A;
        public AudioClip solo1_B;
        public AudioClip solo2;
        public AudioClip solo3;
        public AudioClip solo4;
        public AudioClip solo5;
        public AudioClip solo6;
        public AudioClip solo7;
        public AudioClip solo8;
        public AudioClip solo9;
        public AudioClip solo0;

    // Drums
    public AudioClip drumClip1;
    public AudioClip drumClip2;
    public AudioClip drumClip3;
    public AudioClip drumClip4;

    // Gong
    public AudioClip gongClip1;



    // Synth 
    public AudioClip synthClip0;
    public AudioClip synthClip1;
    public AudioClip synthClip2;
    public AudioClip synthClip3;
    public AudioClip synthClip4;
    public AudioClip synthClip5;
    public AudioClip synthClip6;
    public AudioClip synthClip7;

    // Sing Audio
    public AudioClip singClip0;
    public AudioClip singClip1;
    public AudioClip singClip2;
    public AudioClip singClip3;
    public AudioClip singClip4;
    public AudioClip singClip5;
    public AudioClip singClip6;
    public AudioClip singClip7;
    public AudioClip singClip8;
    public AudioClip singClip9;
    public AudioClip singClip10;
    public AudioClip singClip11;
    public AudioClip singClip12;
    private AudioClip currentSingClip;
    /// <summary>
    /// Counts fixed steps since the last sing note, stopping at singTimeLimit. Singing is only
    /// accepted at the limit, so sung notes are at least ten fixed steps apart.
    /// </summary>
    private int singTimer;
    private int singTimeLimit = 10;
    /// <summary>
    /// Which of the three sing sources plays next, cycling 0, 1, 2. If the Inspector sets any other
    /// value, SetSingClip plays nothing and never advances.
    /// </summary>
    public int singSourceAlternatorInt;


    private int drumRandomNumber;
    private int synthRandomNumber;
    private int singRandomNumber;


    private float guitarPitch;

    /// <summary>
    /// Shows every button prompt each time the component is enabled. Each prompt is hidden again
    /// when its input is next used.
    /// </summary>
    void OnEnable()
    {
        // Turns on all the key sprites
        returnSprite.SetActive(true);
        guitShiftSprite.SetActive(true);
        guitArrowSprite.SetActive(true);
        gongSprite.SetActive(true);
        drumSprite.SetActive(true);
        singSprite.SetActive(true);
        keysSprite.SetActive(true);
    }

    void OnDisable()
    {
        // Cancels all invokes when this script is disabled.
        CancelInvoke();
    }

    /// <summary>
    /// Maps both axes to concertFacing, and any held direction also hides the guitar arrow prompt.
    /// It is only called from PlayAudio, so facing is sampled at the moment a note plays, not every
    /// frame.
    /// </summary>
    void SetFacing()
    {
        xRaw = LanvaNex.GetAxisInt("HorizontalAxis");
        yRaw = LanvaNex.GetAxisInt("VerticalAxis");

        // Neutral
        if (xRaw == 0 && yRaw == 0)
        {
            concertFacing = 0;
        }
        // Down
        else if (xRaw == 0 && yRaw == -1)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 2;
        }
        // Left/Down
        else if (xRaw == -1 && yRaw == -1)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 1;
        }
        // Left
        else if (xRaw == -1 && yRaw == 0)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 4;
        }
        // Left/Up
        else if (xRaw == -1 && yRaw == 1)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 7;
        }
        // Up
        else if (xRaw == 0 && yRaw == 1)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 8;
        }
        // Right/Up
        else if (xRaw == 1 && yRaw == 1)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 9;
        }
        // Right
        else if (xRaw == 1 && yRaw == 0)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 6;
        }
        // Right/Down
        else if (xRaw == 1 && yRaw == -1)
        {
            guitArrowSprite.SetActive(false);
            concertFacing = 3;
        }
        else
        {
            // Reached only when an axis reports a value other than -1, 0 or 1. In that case
            // concertFacing keeps its previous value.
            Debug.Log("setConcertFacingFailed");
        }
    }


    void FixedUpdate()
    {
        // Sing Timer
        if (singTimer < singTimeLimit)
        {
            singTimer += 1;
        }

    }


	// Update is called once per frame
	void Update ()
    {
        if (currentMode != 0)
        {
            // Once the guitar animator's layer-0 state has played past its end and is not
            // blending, the action is over and the mode falls back to idle.
            if (guitarAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !guitarAnim.IsInTransition(0))
            {
                currentMode = 0;
            }
        }

        // While idle, ModeNumber is pushed back to 0 every frame so the animator parameter reads
        // idle.
        if (currentMode == 0)
            guitarAnim.SetFloat("ModeNumber", 0);


        // Accept
        if (LanvaNex.GetButtonDown("Accept"))
        {
            // Any Accept press hides the return prompt, whether it becomes a strum or a solo. The
            // input checks below are separate ifs, so several buttons in one frame each play and
            // currentMode ends on the last.
            returnSprite.SetActive(false);

            // Solo
            if (LanvaNex.GetRunButton_NoJoystickCheck())
            {
                guitShiftSprite.SetActive(false);
                currentMode = 2;
                guitarAnim.SetFloat("ModeNumber", 2);
                // Restarting the state at time zero retriggers the animation on repeated presses
                // and resets the normalizedTime check above.
                guitarAnim.Play("New State", -1, 0f);
                PlayAudio();

            }
            // Strum
            else
            {
                
                currentMode = 1;
                guitarAnim.SetFloat("ModeNumber", 1);
                guitarAnim.Play("New State", -1, 0f);
                PlayAudio();
            }
        }

        // Slap
        if (LanvaNex.GetButtonDown("Slap"))
        {
            // Gong
            if (LanvaNex.GetRunButton_NoJoystickCheck())
            {
                gongSprite.SetActive(false);
                currentMode = 4;
                // Gong reuses animator ModeNumber 3, the drum pose, while currentMode 4 routes to
                // the gong audio.
                guitarAnim.SetFloat("ModeNumber", 3);
                guitarAnim.Play("New State", -1, 0f);
                PlayAudio();
            }

            // Drum
            else
            {
                drumSprite.SetActive(false);
                currentMode = 3;
                guitarAnim.SetFloat("ModeNumber", 3);
                guitarAnim.Play("New State", -1, 0f);
                PlayAudio();
            }
        }

        // Dodge
        if (LanvaNex.GetButtonDown("Dodge") && singTimer >= singTimeLimit)
        {
            singTimer = 0;
            singSprite.SetActive(false);
            currentMode = 5;
            guitarAnim.SetFloat("ModeNumber", 4);
            guitarAnim.Play("New State", -1, 0f);
            PlayAudio();
        }

        // Jump
        if (LanvaNex.GetButtonDown("Jump"))
        {
            keysSprite.SetActive(false);
            currentMode = 6;
            guitarAnim.SetFloat("ModeNumber", 5);
            guitarAnim.Play("New State", -1, 0f);
            PlayAudio();
        }
    }


    void SetSingClip()
    {            
        DropletNPC_Function();

        // Sing Note
        singRandomNumber = UnityEngine.Random.Range(0,13);

        if (singRandomNumber == 0)
        {
            currentSingClip = singClip0;
        }

        if (singRandomNumber == 1)
        {
            currentSingClip = singClip1;
        }

        if (singRandomNumber == 2)
        {
            currentSingClip = singClip2;
        }

        if (singRandomNumber == 3)
        {
            currentSingClip = singClip3;
        }

        if (singRandomNumber == 4)
        {
            currentSingClip = singClip4;
        }

        if (singRandomNumber == 5)
        {
            currentSingClip = singClip5;
        }

        if (singRandomNumber == 6)
        {
            currentSingClip = singClip6;
        }

        if (singRandomNumber == 7)
        {
            currentSingClip = singClip7;
        }

        if (singRandomNumber == 8)
        {
            currentSingClip = singClip8;
        }

        if (singRandomNumber == 9)
        {
            currentSingClip = singClip9;
        }

        if (singRandomNumber == 10)
        {
            currentSingClip = singClip10;
        }

        if (singRandomNumber == 11)
        {
            currentSingClip = singClip11;
        }

        if (singRandomNumber == 12)
        {
            currentSingClip = singClip12;
        }

        // Pitch Alternator
        if (singSourceAlternatorInt == 0)
        {
            singSource.pitch = Random.Range(0.8f, 1.05f);
            singSourceAlternatorInt = (singSourceAlternatorInt + 1);
            singSource.clip = currentSingClip;
            singSource.Play();
        }

        else if (singSourceAlternatorInt == 1)
        {
            singSource2.pitch = Random.Range(0.8f, 1.05f);
            singSourceAlternatorInt = (singSourceAlternatorInt + 1);
            singSource2.clip = currentSingClip;
            singSource2.Play();
        }

        else if (singSourceAlternatorInt == 2)
        {
            singSource3.pitch = Random.Range(0.8f, 1.05f);
            singSourceAlternatorInt = 0;
            singSource3.clip = currentSingClip;
            singSource3.Play();
        }
    }

    void SetSynthClip()
    {    
        DropletNPC_Function();

        // Synth Note
        synthRandomNumber = UnityEngine.Random.Range(1, 6);

        if (synthRandomNumber == 1)
        {
            synthSource.clip = synthClip0;
        }

        if (synthRandomNumber == 2)
        {
            synthSource.clip = synthClip1;
        }

        if (synthRandomNumber == 3)
        {
            synthSource.clip = synthClip2;
        }

        if (synthRandomNumber == 4)
        {
            synthSource.clip = synthClip3;
        }

        if (synthRandomNumber == 5)
        {
            synthSource.clip = synthClip4;
        }

        // There is a single synth source, so each key note cuts off the previous one. Pitch is
        // raised at random by up to a quarter.
        synthSource.pitch = UnityEngine.Random.Range(1.0f, 1.25f);
        synthSource.Play();
    }

    void SetDrumClip()
    {
        DropletNPC_Function();

        // Drum Number
        drumRandomNumber = UnityEngine.Random.Range(1,5);

        if (drumRandomNumber == 1)
        {
            drumSource.clip = drumClip1;
            dedusAnim.Play("ConcertDedus_Drum1_Clip", -1, 0f);
        }

        if (drumRandomNumber == 2)
        {
            drumSource.clip = drumClip2;
            dedusAnim.Play("ConcertDedus_Drum2_Clip", -1, 0f);
        }

        if (drumRandomNumber == 3)
        {
            drumSource.clip = drumClip3;
            dedusAnim.Play("ConcertDedus_Drum3_Clip", -1, 0f);
        }

        if (drumRandomNumber == 4)
        {
            drumSource.clip = drumClip4;
            dedusAnim.Play("ConcertDedus_Drum4_Clip", -1, 0f);
        }

        drumSource.Play();
    }

    void SetStrumClip()
    {
        DropletNPC_Function();

        // Strum
        if (concertFacing == 0)
        {
            guitarSource1.clip = strum1_A;
            guitarSource2.clip = strum1_B;
        }

        if (concertFacing == 1)
        {
            guitarSource1.clip = strum0_A;
            guitarSource2.clip = strum0_B;
        }

        if (concertFacing == 2)
        {
            guitarSource1.clip = strum2_A;
            guitarSource2.clip = strum2_B;
        }

        if (concertFacing == 3)
        {
            guitarSource1.clip = strum3_A;
            guitarSource2.clip = strum3_B;
        }

        if (concertFacing == 4)
        {
            guitarSource1.clip = strum4_A;
            guitarSource2.clip = strum4_B;
        }

        if (concertFacing == 5)
        {
            guitarSource1.clip = strum5_A;
            guitarSource2.clip = strum5_B;
        }

        if (concertFacing == 6)
        {
            guitarSource1.clip = strum6_A;
            guitarSource2.clip = strum6_B;
        }

        if (concertFacing == 7)
        {
            guitarSource1.clip = strum7_A;
            guitarSource2.clip = strum7_B;
        }

        if (concertFacing == 8)
        {
            guitarSource1.clip = strum8_A;
            guitarSource2.clip = strum8_B;
        }

        if (concertFacing == 9)
        {
            guitarSource1.clip = strum9_A;
            guitarSource2.clip = strum9_B;
        }

        guitarSource1.Play();
        guitarSource2.Play();
    }

    void SetSoloClip()
    {
        DropletNPC_Function();

        // Solo
        if (concertFacing == 0)
        {
            guitarSource3.clip = solo6;
        }

        if (concertFacing == 1)
        {
            guitarSource3.clip = solo1_B;
        }

        if (concertFacing == 2)
        {
            guitarSource3.clip = solo0;
        }

        if (concertFacing == 3)
        {
            guitarSource3.clip = solo3;
        }

        if (concertFacing == 4)
        {
            guitarSource3.clip = solo4;
        }

        if (concertFacing == 5)
        {
            guitarSource3.clip = solo5;
        }

        if (concertFacing == 6)
        {
            guitarSource3.clip = solo2;
        }

        if (concertFacing == 7)
        {
            guitarSource3.clip = solo7;
        }

        if (concertFacing == 8)
        {
            guitarSource3.clip = solo8;
        }

        if (concertFacing == 9)
        {
            guitarSource3.clip = solo9;
        }

        guitarSource3.Play();
    }

    void PlayAudio()
    {
        // Facing is refreshed first so that strum and solo use the stick direction held at the
        // moment of the press.
        SetFacing();

        // Strum
        if (currentMode == 1)
        {
            SetStrumClip();
        }

        // Solo
        if (currentMode == 2)
        {
            SetSoloClip();
        }

        // Drum
        if (currentMode == 3)
        {
            SetDrumClip();
        }

        // Gong
        if (currentMode == 4)
        {
            // Gong has no helper, so it adds to the audience counter itself. Every mode therefore
            // counts exactly one note per press.
            DropletNPC_Function();
            dedusAnim.Play("ConcertDedus_Gong_Clip", -1, 0f);
            gongSource.clip = gongClip1;
            gongSource.Play();
        }

        // Sing
        if (currentMode == 5)
        {
            somsAnim.Play("ConcertSomsnosa_Sing_Clip", -1, 0f);
            SetSingClip();
        }

        // Keys
        if (currentMode == 6)
        {
            pongAnim.Play("ConcertPongorma_Playing_Clip", -1, 0f);
            SetSynthClip();
        }
    }

    /// <summary>
    /// Adds one to the note counter and reveals the NPC whose threshold was just reached. For
    /// example, the 30th note of any kind switches on dropletNPC_1, and the 120th switches on
    /// dropletNPC_4.
    /// </summary>
    void DropletNPC_Function()
    {
        dropletCounter += 1;

        if (dropletCounter == dropletThreshold_1)
        {
            dropletNPC_1.SetActive(true);
        }

        if (dropletCounter == dropletThreshold_2)
        {
            dropletNPC_2.SetActive(true);
        }

        if (dropletCounter == dropletThreshold_3)
        {
            dropletNPC_3.SetActive(true);
        }

        if (dropletCounter == dropletThreshold_4)
        {
            dropletNPC_4.SetActive(true);
        }
    }
}
