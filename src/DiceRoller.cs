/*
 * Runs a two-dice game screen where shaking the device or tapping the roll button launches both
 * physics dice, and the face pointing up on each is read once both stop moving. Each face shows
 * either the menu's custom texts or a random pick from localized pools, and that pick is redone on
 * every roll. Control passes from Roll, which sets still and landed to false and starts a short
 * countdown, to Update, which waits for the countdown and for zero motion, then calls landing to
 * find each upward face. OnGUI then shows both face texts while landed is true. Session and tap
 * events are sent to the analytics agent along the way.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class DiceRoller : MonoBehaviour
{
    /// <summary>
    /// Together with the next line these give the smoothing factor set in the constructor: with the
    /// defaults, (1/60) / 1 is about 0.0167, so the running average in Update moves about 1.7%
    /// toward each new reading.
    /// </summary>
    public float accelerometerUpdateInterval = 1.0f / 60.0f;
    public float lowPassKernelWidthInSeconds = 1.0f;
    /// <summary>
    /// Compared against a squared length in Update, so Start squares it once: the default 1.5
    /// becomes 2.25, meaning a jolt of 1.5 or more away from the smoothed acceleration counts as a
    /// shake.
    /// </summary>
    public float shakeDetectionThreshold = 1.5f;
    float lowPassFilterFactor;
    Vector3 lowPassValue = Vector3.zero;
    Vector3 acceleration;
    Vector3 deltaAcceleration;
    public Texture ratTexture;
    public Texture poolTexture;
    public Texture driveTexture;
    public Texture puzzleTexture;
    public Texture dhTexture;
    public Texture waTexture;
    public Dictionary<string,string> @params = new Dictionary<string,string>();
    public AudioClip sound;
    int w;
    int h;
    public GameObject die1;
    public GameObject die2;
    public GUIText results;
    /// <summary>
    /// still is true while both dice rest and gates any new roll; landed turns true only after
    /// landing has read the faces.
    /// </summary>
    public bool still = true;
    public bool landed;
    public int rolls;
    public GUIStyle myStyle;
    /// <summary>
    /// Frames to wait after a launch before Update tests the dice for rest.
    /// </summary>
    int timer;
    /// <summary>
    /// randomize indexes the die 1 arrays from 0 to 10 and the die 2 arrays from 0 to 19, so each
    /// must hold at least 11 or 20 entries; every language's text array is read at the same index
    /// as the texture.
    /// </summary>
    public Texture[] die1textures =new Texture [11];

    public Texture[] die2textures =new Texture [20];

    public string[] die1textsEN =new string [11];

    public string[] die2textsEN =new string [20];

    public string[] die1textsSP =new string [11];

    public string[] die2textsSP =new string [20];
    public string[] die1textsPT =new string [11];
    public string[] die2textsPT =new string [20];
    int[] selected1 = new int[6];

    int[] selected2 = new int[6];

    public Texture rollBtnEn;
    public Texture rollBtnEs;
    public Texture rollBtnPt;
    public Texture homeBtnEn;
    public Texture homeBtnEs;
    public Texture homeBtnPt;
    public Texture emptyTex;
    public Texture logoTex;
    Texture rollBtn;
    Texture homeBtn;
    /// <summary>
    /// Scratch buffer of six face angles shared by both dice in landing; it is filled and read for
    /// die 1 before being overwritten for die 2.
    /// </summary>
    double[] sides = new double[6];
    /// <summary>
    /// Index 0 to 5 of the upward face, turned into child names text1 to text6 by adding one.
    /// </summary>
    int sideDie1;
    int sideDie2;
    string g;
    string action;
    string part;
    string result;
    int aux;
    /// <summary>
    /// Indices picked for the current faces; only entries below the face being filled are checked
    /// for repeats, so leftover values from an earlier roll do no harm.
    /// </summary>
    int[] selectedSides1 = new int[6];
    int[] selectedSides2 = new int[6];
    string FLURRY_API = "YOUR_FLURRY_API_KEY";

    public DiceRoller()
    {
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
    }

    /// <summary>
    /// Gives the six faces of each die distinct entries, with image and text taken at the same
    /// index, by drawing and retrying on a repeat; six picks always fit in pools of eleven and
    /// twenty, so the loops end. If Menu.language is not 0, 1 or 2, the image changes but the face
    /// text keeps its old value.
    /// </summary>
    void randomize()
    {
        for(int i=0;i<6;i++)
        {
            do
            {
                // The integer overload of Range excludes its upper bound, so aux is 0 to 10, covering
                // all eleven entries.
                aux=UnityEngine.Random.Range(0, 11);
                bool repeated=false;
                for(int j=0;j<i;j++)
                {
                    if(aux==selectedSides1[j])
                        repeated=true;

                }
                if(!repeated)
                {
                    selectedSides1[i]=aux;
                    break;
                }
                
            } while(true);

            die1.transform.FindChild("image" + (i + 1)).renderer.material.SetTexture("_MainTex", die1textures[aux]);
            if (Menu.language == 0)
                (die1.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = die1textsEN[aux];
            else if (Menu.language == 1)
                (die1.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = die1textsSP[aux];
            else if (Menu.language == 2)
                (die1.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = die1textsPT[aux];
        }

        
        for(int i=0;i<6;i++)
        {
            do
            {
                // The upper bound is excluded, so this gives 0 to 19 across the twenty entries.
                aux=UnityEngine.Random.Range(0, 20);
                bool repeated=false;
                for(int j=0;j<i;j++)
                {
                    if(aux==selectedSides2[j])
                        repeated=true;

                }
                if(!repeated)
                {
                    selectedSides2[i]=aux;
                    break;
                }
                
            } while(true);
            die2.transform.FindChild("image" + (i + 1)).renderer.material.SetTexture("_MainTex", die2textures[aux]);
            if (Menu.language == 0)
                (die2.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = die2textsEN[aux];
            else if (Menu.language == 1)
                (die2.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = die2textsSP[aux];
            else if (Menu.language == 2)
                (die2.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = die2textsPT[aux];
        }
    }



    /// <summary>
    /// Ends the analytics session when the app is paused and opens a new one when it resumes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == true)
            FlurryAgent.Instance.onEndSession();
        else
            FlurryAgent.Instance.onStartSession(FLURRY_API);
    }


	void OnApplicationQuit()
	{
        FlurryAgent.Instance.onEndSession();
	}


    /// <summary>
    /// Runs once when the screen loads: it opens the session, prepares the shake threshold, picks
    /// the buttons for the chosen language and fills the faces.
    /// </summary>
    void Start()
    {
        FlurryAgent.Instance.onStartSession(FLURRY_API);
        FlurryAgent.Instance.logEvent("Game Screen");

        shakeDetectionThreshold *= shakeDetectionThreshold;
        // Starting the average at the current reading makes deltaAcceleration begin near zero
        // rather than at the full reading.
        lowPassValue = Input.acceleration;
        if (Menu.language == 0)
        {
             rollBtn = rollBtnEn;
             homeBtn = homeBtnEn;
        }
        else if (Menu.language == 1)
        {
             rollBtn = rollBtnEs;
             homeBtn = homeBtnEs;
        }
        else if (Menu.language == 2)
        {
             rollBtn = rollBtnPt;
             homeBtn = homeBtnPt;
        }
        // Custom mode writes the menu's six texts to each die once and sets the images to emptyTex
        // on die 1 and logoTex on die 2; Roll skips randomize in this mode, so they stay.
        if (Menu.customize)
        {            
            for (int i = 0; i < 6; i++)
            {
                (die2.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = Menu.texts2[i];
                (die1.transform.FindChild("text" + (i + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text = Menu.texts1[i];
                 die1.transform.FindChild("image" + (i + 1)).renderer.material.SetTexture("_MainTex", emptyTex);
                 die2.transform.FindChild("image" + (i + 1)).renderer.material.SetTexture("_MainTex", logoTex);
            }
        }
        else
        {
            
            randomize();
        }
        
    }



    void OnGUI()
    {
        w = Screen.width;
        h = Screen.height;
        
        // Every rectangle is a fraction of a size read again on each GUI event. For a 1280 x 720
        // screen the bottom-row buttons are 153.6 x 86.4 at y 612 and step 128 apart in x, so
        // neighbours overlap slightly.
        if (GUI.Button(new Rect(0.03f * w, 0.85f * h, 0.12f * w, 0.12f * h), ratTexture, myStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.melronor.ratsattack");
            // A fresh dictionary for each event keeps earlier keys from clashing with Add, which
            // throws on a duplicate key.
            @params = new Dictionary<string, string>();
            @params.Add("name", "Rats Attack");
            @params.Add("location", "game screen");
            FlurryAgent.Instance.logEvent("tap ad", @params);
        }
        if (GUI.Button(new Rect(0.13f * w, 0.85f * h, 0.12f * w, 0.12f * h), poolTexture, myStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.melronor.sexypool");
            @params = new Dictionary<string, string>();
            @params.Add("name", "SexyPool");
            @params.Add("location", "game screen");
            FlurryAgent.Instance.logEvent("tap ad", @params);
        }
        if (GUI.Button(new Rect(0.23f * w, 0.85f * h, 0.12f * w, 0.12f * h), driveTexture, myStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.melronor.godrive");
            @params = new Dictionary<string, string>();
            @params.Add("name", "Go Drive");
            @params.Add("location", "game screen");
            FlurryAgent.Instance.logEvent("tap ad", @params);
        }
        if (GUI.Button(new Rect(0.33f * w, 0.85f * h, 0.12f * w, 0.12f * h), puzzleTexture, myStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.melronor.sexypuzzle2");
            @params = new Dictionary<string, string>();
            @params.Add("name", "SexyPuzzle");
            @params.Add("location", "game screen");
            FlurryAgent.Instance.logEvent("tap ad", @params);
        }
        if (GUI.Button(new Rect(0.43f * w, 0.85f * h, 0.12f * w, 0.12f * h), dhTexture, myStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.melronor.dailyhoroscope");
            @params = new Dictionary<string, string>();
            @params.Add("name", "Daily horoscope");
            @params.Add("location", "game screen");
            FlurryAgent.Instance.logEvent("tap ad", @params);
        }
        // The share message depends on the language; for any other value the tap does nothing.
        if (GUI.Button(new Rect(0.53f * w, 0.85f * h, 0.12f * w, 0.12f * h), waTexture, myStyle))
        {
            if (Menu.language == 0)
            {
                Application.OpenURL("whatsapp://send?text=I'm%20playing%20the%20best%20dice%20game%20to%20play%20with%20your%20couple.%20Download%20it%20at:%20https://play.google.com/store/apps/details?id=com.melronor.dadosSexy");
                @params = new Dictionary<string, string>();
                @params.Add("name", "whatsapp");
                @params.Add("location", "game screen");
                FlurryAgent.Instance.logEvent("tap ad", @params);
            }
            else if (Menu.language == 1)
            {
                Application.OpenURL("whatsapp://send?text=Estoy%20jugando%20el%20mejor%20juego%20de%20dados%20para%20parejas%20descarguelo%20en:%20https://play.google.com/store/apps/details?id=com.melronor.dadosSexy");
                @params = new Dictionary<string, string>();
                @params.Add("name", "whatsapp");
                @params.Add("location", "game screen");
                FlurryAgent.Instance.logEvent("tap ad", @params);
            }
            else if (Menu.language == 2)
            {
                Application.OpenURL("whatsapp://send?text=Eu%20estou%20jogando%20o%20melhor%20jogo%20de%20dados%20para%20casais.%20Você%20pode%20baixá-lo:%20https://play.google.com/store/apps/details?id=com.melronor.dadosSexy");
                @params = new Dictionary<string, string>();
                @params.Add("name", "whatsapp");
                @params.Add("location", "game screen");
                FlurryAgent.Instance.logEvent("tap ad", @params);
                
            }
        }
        // Going home ends the session before loading scene 0.
        if (GUI.Button(new Rect(0, 0.05f* h, 0.2f * w, 0.35f * h), homeBtn, myStyle))
        {
            FlurryAgent.Instance.logEvent("back to menu");
            FlurryAgent.Instance.onEndSession();
            Application.LoadLevel(0);
        }
		
		// The roll button is drawn, and so clickable, only while still is true, which blocks a
		// second launch while the dice move.
		if (still && GUI.Button(new Rect(0.6f * w, 0.05f * h, 0.5f * w, 0.2f * h), rollBtn, myStyle))
        {
            @params = new Dictionary<string, string>();
            @params.Add("method", "button");
            FlurryAgent.Instance.logEvent("Roll Dice", @params);
            Roll();
        }
			
			
        // The label reads each die's face text at the index found in landing; between a roll and
        // landing it is blanked to a single space.
        if (landed)
            results.text = (die1.transform.FindChild("text" + (sideDie1 + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text +
                " " + (die2.transform.FindChild("text" + (sideDie2 + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text;
        else
            results.text = " ";

    }
	
	void Update()
	{
        acceleration = Input.acceleration;
        // Lerp with the small factor acts as a low-pass filter: lowPassValue follows slow changes
        // such as tilt, and deltaAcceleration keeps the sudden part a shake produces.
        lowPassValue =Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;
        
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
            {
            if (still)
            {
                @params = new Dictionary<string, string>();
                @params.Add("method", "shake");
                FlurryAgent.Instance.logEvent("Roll Dice", @params);
                Roll();
            }
        }           
        
        if (Input.GetKeyDown(KeyCode.Escape))//back to menu
        {
            Application.LoadLevel(0);
        }


        // Roll sets timer to 5, and the rest test waits until it counts down to 0, which gives
        // physics time to apply the launch forces; without the delay the dice could still read as
        // motionless right after the roll.
        if (timer == 0)
        {
            // All four motion vectors must be exactly zero. Only then is still set and landing
            // called, and this happens once per roll because still stays true until the next Roll.
            if (!still)
                if (die1.rigidbody.velocity.Equals(Vector3.zero))
                    if (die2.rigidbody.velocity.Equals(Vector3.zero))
                        if (die1.rigidbody.angularVelocity.Equals(Vector3.zero))
                            if (die2.rigidbody.angularVelocity.Equals(Vector3.zero))
                            {
                                still = true;
                                landing();
                            }
        }
        if (timer > 0) timer--;
	}
    
    
    /// <summary>
    /// Re-rolls the faces first, unless in custom mode, so the new texts are in place before the
    /// dice move. It then launches both dice with random upward force and spin and resets the flags
    /// that OnGUI and Update read.
    /// </summary>
    public void Roll()
    { 
        audio.PlayOneShot(sound);


        
        if(!Menu.customize)
            randomize();
        rolls++;
        //launching the dice
        die1.rigidbody.AddForce(0, UnityEngine.Random.Range(550, 700), 0);
        die2.rigidbody.AddForce(0, UnityEngine.Random.Range(550, 700), 0);
        die2.rigidbody.AddTorque(UnityEngine.Random.Range(500, 5000), UnityEngine.Random.Range(500, 5000), UnityEngine.Random.Range(500, 5000));
        die1.rigidbody.AddTorque(UnityEngine.Random.Range(500, 5000), UnityEngine.Random.Range(500, 5000), UnityEngine.Random.Range(500, 5000));

        landed = false;
        still = false;
        timer = 5;
    }


    /// <summary>
    /// Picks the smallest angle, which is the face axis closest to straight
    /// up. On a tie the lower index wins. For angles 0, 90, 90, 180, 90, 90 the result is 0.
    /// </summary>
    public int getSide(double[] sides)
    {
        // Reads exactly six entries, one for each face axis measured in landing.
        double min = sides[0];
        int side = 0;
        for (int i = 1; i < 6; i++)
        {
            if (sides[i] < min)
            {
                min = sides[i];
                side = i;
            }
        }
        return side;
    }


    /// <summary>
    /// Measures the angle in degrees between each of a die's six local axes, positive and negative,
    /// and world up; the smallest angle marks the upward face. A die lying with its up axis
    /// pointing down gives 180, 90, 90, 0, 90, 90, so the side is 3 and text4 is shown.
    /// </summary>
    public void landing()
    {

        Debug.Log("--------------------------------landed!!!!!!!!!!!!!!!!!!!!!!! ");

        sides[0] = Vector3.Angle(die1.transform.up, Vector3.up);
        sides[1] = Vector3.Angle(die1.transform.right, Vector3.up);
        sides[2] = Vector3.Angle(die1.transform.forward, Vector3.up);
        sides[3] = Vector3.Angle(-die1.transform.up, Vector3.up);
        sides[4] = Vector3.Angle(-die1.transform.right, Vector3.up);
        sides[5] = Vector3.Angle(-die1.transform.forward, Vector3.up);
        sideDie1 = getSide(sides);

        sides[0] = Vector3.Angle(die2.transform.up, Vector3.up);
        sides[1] = Vector3.Angle(die2.transform.right, Vector3.up);
        sides[2] = Vector3.Angle(die2.transform.forward, Vector3.up);
        sides[3] = Vector3.Angle(-die2.transform.up, Vector3.up);
        sides[4] = Vector3.Angle(-die2.transform.right, Vector3.up);
        sides[5] = Vector3.Angle(-die2.transform.forward, Vector3.up);
        sideDie2 = getSide(sides);
        // The event records the face texts just read; in custom mode both are replaced by "custom"
        // before sending.
        @params = new Dictionary<string, string>();
        @params.Add("die1", (die1.transform.FindChild("text" + (sideDie1 + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text);
        @params.Add("die2", (die2.transform.FindChild("text" + (sideDie2 + 1)).GetComponent(typeof(TextMesh)) as TextMesh).text);
        if (Menu.customize)
        {
            @params["die1"] = "custom";
            @params["die2"] = "custom";
        }
        FlurryAgent.Instance.logEvent("Dice landed", @params);
        // Set last so OnGUI shows a result only after both sides are known.
        landed = true;
    }
}
