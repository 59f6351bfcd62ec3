/*
 * Runs a touch-driven piggy bank scene from the camera object. Each frame, Update gathers touch
 * and mouse input through TouchSystem. On a touch that has just begun, it acts on the name of the
 * object under the finger: the pot launches a coin, an active coin jumps, poking the piggy shakes
 * it and pops out a coin, and tapping the floor rolls the eyes toward that point.
 * Action_CoinEaten, a public coroutine with no caller in this class, counts an eaten coin and
 * queues the count. The ConsumeCoinEatenEvents coroutine, started in Start, plays sounds, grows
 * the piggy and, when a count reaches MaxCoins, runs the burst sequence and resets the count.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class PiggybankCameraBehaviourScript : MonoBehaviour
{
    public GameObject CoinEatPrefab;
    public GameObject CoinBurstPrefab;
    public Transform CoinStartTarget;
    public Transform CoinEndTarget;
    
    public AudioClip Sound_YumYum;
    public AudioClip Sound_Tasty;
    public AudioClip Sound_Knock;
    public AudioClip Sound_CoinEnter;
    public AudioClip Sound_EEThatTickled;
    public AudioClip Sound_Hehehehehe;
    public AudioClip Sound_OinkOink;
    public AudioClip Sound_CoinTuh;
    public AudioClip Sound_WhosThere;
    
    /// <summary>
    /// The default shake moves the piggy 0.02 units along x only, lasting ShakeScaleTime seconds.
    /// </summary>
    public Vector3 ShakeScale = new Vector3(0.02f, 0, 0);
    public float ShakeScaleTime = 0.5f;

    private TouchSystem touchSystem = new TouchSystem();

    /// <summary>
    /// Raised in Action_CoinEaten and reset to 0 only at the end of the burst sequence, so no coin
    /// can be thrown while the burst plays.
    /// </summary>
    private int coinsEaten = 0;
    public int MaxCoins = 3;

    /// <summary>
    /// Set when a coin is launched and cleared in Action_CoinEaten; while it is true, pokes on the
    /// piggy are ignored.
    /// </summary>
    private bool coinInFlight = false;
    /// <summary>
    /// Starts at DateTime's default minimum value, so the first launch passes the 250 ms gap check.
    /// </summary>
    private DateTime coinstartedflight;

    private DateTime piggywobble;

    private GameObject piggyGameObject;
    private GameObject eyeleftGameObject;
    private GameObject eyerightGameObject;

    /// <summary>
    /// A hidden copy of the left eye at its starting pose; eye rolls are measured from it rather
    /// than from the live eye, which may already be turned.
    /// </summary>
    private GameObject eyeleftstartGameObject;
    
    public float EyesRollTime = 2f;
    public float EyeAngleMax = 65f;

    public float CoinJumpYForceMin = 100f;
    public float CoinJumpYForceMax = 300f;
    public float CoinJumpXTorque = 5f;

    public float CoinBurstYForceMin = 100f;
    public float CoinBurstYForceMax = 150f;
    public float CoinBurstYTorque = 1f;

    /// <summary>
    /// Cycles 1 to 4 and scales the burst size to coinloopno * 2 * MaxCoins, so with MaxCoins 3 the
    /// bursts give 6, 12, 18 and then 24 coins.
    /// </summary>
    private int coinloopno = 1;

    /// <summary>
    /// A first-in, first-out queue of coinsEaten values; each entry is handled fully before the
    /// next one.
    /// </summary>
    private List<int> coinEatenEvents = new List<int>();

    /// <summary>
    /// Starts at 1 because Start places the camera at entry 0; after each burst it advances and
    /// wraps back to 0.
    /// </summary>
    private int nextCameraPosition = 1;
    
    /// <summary>
    /// Every entry must carry a Camera component, because Start disables each of them.
    /// </summary>
    public Transform[] cameraPositions;

    public float ZoomoutDistance;
    
    

    void Start()
    {
        // Need this to Enable Camera Effects
        iTween.CameraFadeAdd();
        
        Input.multiTouchEnabled = false;

        // Set Up Camera Following
        transform.localPosition = cameraPositions[0].localPosition;
        transform.localRotation = cameraPositions[0].localRotation;

        // Switches off the marker cameras so that only this camera, enabled just below, renders.
        foreach(Transform camerapos in cameraPositions)
        {
            camerapos.transform.camera.enabled = false;
        }

        camera.enabled = true;

        // Find Piggy
        piggyGameObject = GameObject.Find("PiggyBank");

        // SetUP Eyes
        eyeleftGameObject = GameObject.Find("EyeLeft");
        eyerightGameObject = GameObject.Find("EyeRight");

        // Cloned once, before any roll starts, so the reference keeps the eye's original rotation.
        eyeleftstartGameObject = (GameObject)Instantiate(eyeleftGameObject, eyeleftGameObject.transform.position, eyeleftGameObject.transform.rotation);
        eyeleftstartGameObject.renderer.enabled = false;


        // Started once and loops for the component's whole life.
        StartCoroutine(ConsumeCoinEatenEvents());

    }

    // Update is called once per frame
    void Update()
    {
        touchSystem.CaptureTouchInputLoop(camera);
        touchSystem.AddMouseTouch(camera);

        foreach (TouchSystem.TouchData touchdata in touchSystem.touchdata.Values)
        {

            touchdata.DebugLogNow();

            // Only the first frame of a touch acts, so holding a finger down triggers nothing
            // more.
            if (touchdata.currentphase == TouchPhase.Began)
            {
                // Names are compared in lower case; an empty name means nothing was hit and
                // matches no branch below.
                string nameunderfingertip = touchdata.currentGameobject != null ? touchdata.currentGameobject.name.ToLower() : string.Empty;

                if (nameunderfingertip != string.Empty)
                {
                    Debug.Log(nameunderfingertip);
                }

                if (nameunderfingertip == "touchpot")
                {
                    print("throw coin");

                    // Launches only while fewer than MaxCoins have been eaten and at least 250 ms
                    // have passed since the last launch.
                    if (coinsEaten < MaxCoins && DateTime.Now > coinstartedflight.AddMilliseconds(250))
                    {
                        GameObject coinflying = (GameObject)Instantiate(CoinEatPrefab);
                        CoinBehaviourScript coinbehaviour = coinflying.GetComponent<CoinBehaviourScript>();
                        coinbehaviour.coinStartTarget = CoinStartTarget;
                        coinbehaviour.coinEndTarget = CoinEndTarget;

                        coinInFlight = true;

                        coinstartedflight = System.DateTime.Now;
                    }
                }
                else if (nameunderfingertip == "coinactive1" || nameunderfingertip == "coinactive2"
                        || nameunderfingertip == "coinactive3" || nameunderfingertip == "coinactive4")
                {
                    // GameObject.Find matches names exactly, so it is given the lowercased name;
                    // the coin objects must be named in lower case to be found.
                    GameObject clickedoncoin = GameObject.Find(nameunderfingertip);

                    // The integer Range overloads exclude the top value, so sideways force is -5
                    // to 4 and depth force is -2 to 1. The float Range call gives the upward push.
                    clickedoncoin.rigidbody.AddForce(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(CoinJumpYForceMin, CoinJumpYForceMax), UnityEngine.Random.Range(-2, 2));
                    clickedoncoin.rigidbody.AddTorque(CoinJumpXTorque, 0, 0, ForceMode.VelocityChange);
                }
                // Poke Piggy
                else if (nameunderfingertip == "piggybodycollider" || nameunderfingertip == "capsule")
                {
                    // Don't let them poke him when a coin is in flight, or poked him quite recently
                    if (!coinInFlight && System.DateTime.Now > piggywobble.AddMilliseconds(500))
                    {
                        iTweenExtensions.ShakePosition(piggyGameObject, ShakeScale, ShakeScaleTime, 0f);

                        AudioClip audiotoplay = null;

                        // The integer Range gives 0 to 99, so each of the two clips has an even
                        // chance.
                        int randomsound = UnityEngine.Random.Range(0, 100);

                        if (randomsound < 50)
                        {
                            audiotoplay = Sound_OinkOink;
                        }
                        else if(randomsound >= 50)
                        {
                            audiotoplay = Sound_EEThatTickled;
                            
                        }

                        audio.PlayOneShot(audiotoplay, 0.25f);

                        // A single coin is spawned at the coin end target and tossed upward with a
                        // random push and a spin about y.
                        GameObject extracoin = (GameObject)Instantiate(CoinBurstPrefab);

                        extracoin.transform.position = CoinEndTarget.position;

                        Vector3 newforce = new Vector3(UnityEngine.Random.Range(-5, 5),
                                                        UnityEngine.Random.Range(CoinBurstYForceMin, CoinBurstYForceMax),
                                                        UnityEngine.Random.Range(-2, 2));


                        extracoin.rigidbody.AddForce(newforce);
                        extracoin.rigidbody.AddTorque(0, CoinBurstYTorque, 0, ForceMode.VelocityChange);


                        // Starts the 500 ms cooldown checked above.
                        piggywobble = System.DateTime.Now;
                    }

                }
                // Find out where you pressed on floor - to roll eyes
                else if (nameunderfingertip == "cubefloorcollider" || nameunderfingertip == "cubefootstoolcollider")
                {
                    audio.PlayOneShot(Sound_Knock);

                    // Both points are flattened onto y = 0, so the angle counts only horizontal
                    // direction.
                    Vector3 vt = new Vector3(touchdata.rayCastHit.point.x, 0, touchdata.rayCastHit.point.z);
                    Vector3 ve = new Vector3(eyeleftstartGameObject.transform.position.x, 0, eyeleftstartGameObject.transform.position.z);

                    Vector3 result = vt - ve;

                    result.Normalize();

                    // find angle to then pick the quickest way to get rolled eyed (left/right)
                    float angle = Vector3.Angle(eyeleftstartGameObject.transform.forward, result);

                    // AngleDir's result multiplies the clamped angle below, so its value chooses
                    // which side of the base yaw of 250 the eyes turn to.
                    float anglelookleftright = UtilScript.AngleDir(eyeleftstartGameObject.transform.forward, result, eyeleftstartGameObject.transform.up);

                    Debug.Log(string.Format("Angle LR : {0}", anglelookleftright));

                    UtilScript.PrintVectorPostion("VtNY - VeNY [N]: ", result);

                    Debug.Log(string.Format("Angle Vt & Ve : {0}", angle));

                    UtilScript.PrintObjectPostionFull(eyeleftGameObject);

                    // The angle is clamped, so a touch 90 degrees off gives 65. If AngleDir
                    // returns 1, the target yaw is then 315.
                    if (angle > EyeAngleMax)
                    {
                        angle = EyeAngleMax;
                    }

                    // Both eyes get the same target so they roll together, keeping the x and z of
                    // the start rotation.
                    iTweenExtensions.RotateTo(eyeleftGameObject, new Vector3(eyeleftstartGameObject.transform.eulerAngles.x, 250 + angle * anglelookleftright, eyeleftstartGameObject.transform.eulerAngles.z), EyesRollTime, 0f);
                    
                    iTweenExtensions.RotateTo(eyerightGameObject, new Vector3(eyeleftstartGameObject.transform.eulerAngles.x, 250 + angle * anglelookleftright, eyeleftstartGameObject.transform.eulerAngles.z), EyesRollTime, 0f);

                    Debug.Log(string.Format("Eye Left Orig Rotation {0}", eyeleftstartGameObject.transform.eulerAngles.y));

                    Debug.Log(string.Format("Angle Look LR {0}", angle * anglelookleftright));

                    // PlayOneShot does not queue, so this clip starts at once, over the knock
                    // played above.
                    audio.PlayOneShot(Sound_WhosThere);

                }
            }
            
        }



    }

    // Get notification that coin has been eaten
    public IEnumerator Action_CoinEaten()
    {
        coinInFlight = false;

        coinsEaten++;

        Debug.Log(string.Format("{0} coins eaten from max {1}", coinsEaten, MaxCoins));
        // The count at eating time is stored, so the consumer can tell which event reached
        // MaxCoins.
        coinEatenEvents.Add(coinsEaten);

        yield return null;
    }

    // Eaten coins need to be handled one at a time - so make a list of them

    private IEnumerator ConsumeCoinEatenEvents()
    {
        // When the queue is empty it yields null, so the queue is checked once per frame.
        while (true)
        {
            if (coinEatenEvents.Count > 0)
            {

                int coinsEatenCount = coinEatenEvents[0];

                coinEatenEvents.RemoveAt(0);

                audio.PlayOneShot(Sound_CoinEnter);

                // The reaction waits until the coin-enter clip's length has passed.
                yield return new WaitForSeconds(Sound_CoinEnter.length);

                AudioClip audiotoplay = null;

                int randomsound = UnityEngine.Random.Range(0, 100);

                if (randomsound < 50)
                {
                    audiotoplay = Sound_YumYum;
                    audio.volume = 0.6f;
                }
                else if (randomsound >= 50)
                {
                    audiotoplay = Sound_Tasty;
                }


                audio.PlayOneShot(audiotoplay, 0.25f);
                audio.volume = 1f;

                // Enlarge piggy
                iTweenExtensions.ScaleAdd(piggyGameObject, new Vector3(0.08f, 0, 0.1f), audiotoplay.length, 0.0f, EaseType.OutCirc);

                // Wait for sound clip to finish
                yield return new WaitForSeconds(audiotoplay.length);


                // Only the event whose count equals MaxCoins starts the burst; earlier counts just
                // grow the piggy.
                if (coinsEatenCount == MaxCoins)
                {
                    print("Burst Fun!!!!");

                    // Slow down time
                    Time.timeScale = 0.5f;

                    yield return new WaitForSeconds(0.5f);

                    // Move camera over to other camera
                    iTweenExtensions.MoveTo(gameObject, cameraPositions[nextCameraPosition].localPosition, 1f, 0f, EaseType.OutQuint);
                    iTweenExtensions.RotateTo(gameObject, cameraPositions[nextCameraPosition].localRotation.eulerAngles, 1f, 0f, EaseType.OutQuint);
                    
                    
                    nextCameraPosition = nextCameraPosition + 1;

                    if (nextCameraPosition == cameraPositions.Length)
                    {
                        nextCameraPosition = 0;
                    }


                    // Burst out coins every loop
                    for (int i = 0; i < (coinloopno * 2 * MaxCoins); i++)
                    {

                        GameObject extracoin = (GameObject)Instantiate(CoinBurstPrefab);

                        extracoin.transform.position = CoinEndTarget.position;

                        extracoin.rigidbody.AddForce(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(CoinBurstYForceMin, CoinBurstYForceMax), UnityEngine.Random.Range(-2, 2));

                        yield return new WaitForSeconds(0.2f);
                    }


                    yield return new WaitForSeconds(2.0f);

                    // Snap Piggy Back Down
                    iTweenExtensions.ScaleTo(piggyGameObject, new Vector3(1, 1, 1), 1f, 0f);


                    // Reset score

                    coinsEaten = 0;

                    // Clear queue

                    coinEatenEvents.Clear();
                    coinloopno++;

                    if (coinloopno > 4)
                    {
                        coinloopno = 1;
                    }

                    // Reset time
                    Time.timeScale = 1f;
                }

            }
            else
            {
                yield return null;
            }


        }
    }

    /// <summary>
    /// Waits the clip's length in scaled game time and then ends.
    /// </summary>
    private IEnumerator WaitForAudioClipToFinish(AudioClip myclip)
    {
        yield return new WaitForSeconds(myclip.length);


        yield break;
    }



}
