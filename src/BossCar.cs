/*
 * Runs one boss car in a lane-based driving scene, from arrival through grenade attacks and lane
 * dodging to its death or departure. InitBoss must be called first: it loads per-encounter
 * settings and starts PositionBoss, which slides the car sideways until stopNow clears moveBackNow
 * and then starts the repeating attacks. BossShot applies damage, flashes and scales the car, and
 * on death cancels those repeating calls and hands the object back with TinyPool.Destroy. The
 * coroutines and repeating calls all share fields such as speed, fatBoss and the static flags, so
 * the order of these calls matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class BossCar : MonoBehaviour
{
    public GameObject bullet;
    public GameObject bossMuzzle;
    public Text hpText;


    public bool initialSpawn = true;

    /// <summary>
    /// These flags are static, so every BossCar instance and any other script reads and writes the
    /// same values.
    /// </summary>
    public static bool isHit;
    public static bool dodgeCar;
    public static bool instaKill;

    /// <summary>
    /// PositionBoss uses speed as its sideways rate, and moveCloser overwrites it with 2, which
    /// also slows any PositionBoss loop still running.
    /// </summary>
    float speed = 150f;
    int hp = 15;
    float lane1 = -5f;
    float lane2 = -1.43f;
    float lane3 = 1.52f;
    float lane4 = 5.3f;
    /// <summary>
    /// dodgeTraffic picks from these pairs at random: the -1.43 lane jumps to -5 or 1.52, and the
    /// 1.52 lane jumps to -1.43 or 5.3.
    /// </summary>
    float[] leftLanes = new float[2] { -5f, 1.52f };
    float[] rightLanes = new float[2] { -1.43f, 5.3f };
    float inverseMoveTime;
    /// <summary>
    /// Start divides baseMove by this to get the smoothMovement rate: 0.5 / 0.01 = 50 units per
    /// second.
    /// </summary>
    public float moveTime = 0.01f;
    float nadeTime = 2.5f;
    bool playerAlive = true;

    Rigidbody rb;

    public GameObject splosion;
    public GameObject splosion8bit;

    public GameObject rendering;

    public GameObject nade;

    bool destroyed;
    bool inPosition;
    int damageToTake;
    bool fatBoss;

    float shakeDuration = 0.1f;
    float shakeAmount = 0.1f;
    float decreaseFactor = 1f;
    Vector3 originalPos1;
    public GameObject coin;

    bool shake;

    GameObject player;
    GameObject gameMan;
    GameObject carPass;
    public GameObject rearCollider;
    BossRearCollider rearColliderScript;
    public GameObject advanceCollider;

    GameManager gameManScript;

    Material[] mats1;
    CarPass carPassScript;
    Ferrari playerScript;

    public GameObject cuboid;
    Material bossMats;
    public Texture whiteTexture;
    public Texture origTexture;

    bool positionOnce;

    float baseMove = 0.5f;

    public static bool moveBack = false;

    bool moveBackNow;

    Vector3 origScale;
    Vector3 hitScale;

    bool crit;
    bool currentExploding;
    bool alreadyDead;

    /// <summary>
    /// Awake runs once per object, so only lookups that never change between encounters belong
    /// here; per-encounter state is reset in InitBoss.
    /// </summary>
    void Awake() {
        rearColliderScript = rearCollider.GetComponent<BossRearCollider>();
        // Renderer.materials returns this renderer's own material instances, so swapping the
        // texture on slot 1 flashes only this boss.
        bossMats = cuboid.GetComponent<Renderer>().materials[1];
        positionOnce = false;
        crit = false;

        currentExploding = false;
    }
    /// <summary>
    /// Must run before the boss acts, because nearly every other method uses the player, game
    /// manager and car-pass references set here.
    /// </summary>
    public void InitBoss(BossParams initParams) {
        advanceCollider.SetActive(false);
        alreadyDead = false;
        fatBoss = initParams.getFatBoss();
        destroyed = false;
        hp = initParams.getHP();
        damageToTake = initParams.getDamage();
        player = initParams.getPlayer();
        rearColliderScript.GetPlayer(player);
        gameMan = initParams.getGameMan();
        carPass = initParams.getCarPass();
        playerAlive = true;
        gameManScript = initParams.getGameScript();
        carPassScript = initParams.getCarPassScript();
        playerScript = player.GetComponent<Ferrari>();
        bossMats.mainTexture = initParams.getTexture();
        origTexture = initParams.getTexture();
        // PositionBoss keeps moving the car sideways until stopNow sets this to false.
        moveBackNow = true;
        StartCoroutine(PositionBoss());

        // Reads the scale at call time, so a call made during the 0.08 second hit enlargement
        // would keep the enlarged scale as the original.
        origScale = transform.localScale;
        // Each axis grows by 0.2, e.g. a scale of (1, 1, 1) becomes (1.2, 1.2, 1.2) while a hit is
        // shown.
        hitScale = new Vector3(origScale.x + 0.2f, origScale.y + 0.2f, origScale.z + 0.2f);
    }
    /// <summary>
    /// FatBoss must run before Start for the slower baseMove to take effect, because Start reads
    /// baseMove only once.
    /// </summary>
    public void FatBoss() {
        fatBoss = true;
        nadeTime = 1f;
        baseMove = 0.1f;
    }

    public void TestRun(int lol) {
        
    }
    // Use this for initialization
    void Start()
    {
        shake = false;
        inverseMoveTime = baseMove / moveTime;
        rb = GetComponent<Rigidbody>();
    }
    /// <summary>
    /// Bobs the car up and down twice, 0.03 seconds apart; the moves cancel out, so the car ends at
    /// its starting height.
    /// </summary>
    public IEnumerator shakeBoss()
    {
        transform.Translate(0f, 0.2f, 0f);
        yield return new WaitForSeconds(0.03f);
        transform.Translate(0f, -0.2f, 0f);
        yield return new WaitForSeconds(0.03f);
        transform.Translate(0f, 0.2f, 0f);
        yield return new WaitForSeconds(0.03f);
        transform.Translate(0f, -0.2f, 0f);
    }
    /// <summary>
    /// Range(0, 4) gives 0 to 3 and the increment makes it 1 to 4 coins.
    /// </summary>
    void CoinDrop() {
        int rand = UnityEngine.Random.Range(0, 4);
        rand ++;
        Vector3 coinPos2 = new Vector3();
        coinPos2 = transform.position;
        float z2 = transform.position.z;
        for (int i = 0; i < rand; i++) {
            // Adding i onto the running z spaces the coins more widely each time: with 4 coins the
            // offsets are 0, 1, 3 and 6 units.
            z2 += i;
            coinPos2.z = z2;
            GameObject coinCreate = TinyPool.Spawn("CoinPool", coinPos2 , Quaternion.identity, new Vector3(0.25f, 0.25f, 0.25f));
            coinCreate.transform.Rotate(new Vector3(0f, 90f, 0f));
        }
    }
    /// <summary>
    /// Shows the hit at once: enlarged scale and a white texture, each undone by its own coroutine
    /// after 0.08 and 0.1 seconds.
    /// </summary>
    public void BossShot(bool insta, int damage) {

        transform.localScale = hitScale;
        StartCoroutine(ScaleChange());

        if (insta) {
            instaKill = true;
        }

        gameManScript.BossHit();
        originalPos1 = transform.localPosition;
        bossMats.mainTexture = whiteTexture;
        StartCoroutine(TextureFlash());
        // Range(0, 15) gives 0 to 14, so a critical hit has a 1 in 15 chance and deals four times
        // damage, e.g. 3 becomes 12.
        int rand = UnityEngine.Random.Range(0, 15);
        if (rand == 1) {
            crit = true;
            damage *= 4;
        }
        hp = hp - damage;
        GameObject hpSpawn = TinyPool.Spawn("HPPool", new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        if (crit) {
            hpSpawn.GetComponent<HPText>().crit(true, damage.ToString());
            crit = false;
        } else {
            hpSpawn.GetComponent<HPText>().crit(false, damage.ToString());
        }

        // An insta-kill shot ends the boss whatever hp is left.
        if (hp <= 0 || instaKill)
        {
            // Stops the repeating throwNade and dodgeTraffic calls so the dying boss does not
            // attack again.
            CancelInvoke();

            // A fat boss dies through a one-second explosion sequence; a normal boss is cleaned up
            // in this same call.
            if (fatBoss) {
                StartCoroutine(FatBossExplode());
            }
            else {
                if (!currentExploding && !alreadyDead){
                    TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
                    
                } 
                alreadyDead = true;



                // The static flag is cleared after reporting so it does not make the next boss die
                // on its first hit.
                if(instaKill) {
                    gameManScript.BossDiedInstaKill();
                    instaKill = false;
                }
                 CoinDrop();
                carPassScript.BossOff();
                inPosition = false;
                alreadyDead = false;
                TinyPool.Destroy("BossPool", gameObject);
            }


        }
    }
    public IEnumerator ScaleChange() {
        yield return new WaitForSeconds(0.08f);
        transform.localScale = origScale;
    }
    /// <summary>
    /// Spawns eleven explosions 0.1 seconds apart, some shifted one unit along x, then runs the
    /// same cleanup as a normal death.
    /// </summary>
    public IEnumerator FatBossExplode() {
        currentExploding = true;
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));

        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x + 1f, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x + 1f, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x + 1f, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TinyPool.Spawn("BossExplosionPool", 
                        new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(1f, 1f, 1f));

            if(instaKill) {
                gameManScript.BossDiedInstaKill();
                instaKill = false;
            }

        fatBoss = false;

                // Cancels again in case repeating calls were started while the explosions played.
                CancelInvoke();
                carPassScript.BossOff();
                inPosition = false;
                currentExploding = false;
                TinyPool.Destroy("BossPool", gameObject);

        gameManScript.changeLight();
    }
    /// <summary>
    /// Does nothing while initialSpawn is true; otherwise it sets speed to 2 and moves the car back
    /// by 2 times the frame time.
    /// </summary>
    public void moveCloser() {
        if (!initialSpawn) {
            float newZ = transform.position.z;
            float minZ = newZ - 1f;
            if (transform.position.z > minZ) {
                speed = 2f;
                transform.Translate(Vector3.back * speed * Time.deltaTime);
            } else {
                transform.Translate(Vector3.back * speed * Time.deltaTime);
                speed = 0f;
            }
            
        }
    }
    void OnTriggerEnter(Collider col) {
    }
    public void stopNow() {
        moveBackNow = false;
    }
    /// <summary>
    /// Called every 0.5 seconds for a fat boss; it steps to a neighbouring lane only when the car
    /// sits exactly on a lane.
    /// </summary>
    public void dodgeTraffic() {
        float xPos = transform.position.x;
        // Rounding to two decimals lets positions left slightly off by MovePosition still match
        // the lane constants.
        xPos = (float)Math.Round(xPos, 2);
        float targetPos = 0f;
        Vector3 endVector = transform.position;
        if(xPos == lane1) {
            targetPos = lane2;
            endVector.x = lane2;
        } else if(xPos == lane2) {
            targetPos = leftLanes[UnityEngine.Random.Range(0,2)];
            endVector.x = targetPos;
        } else if(xPos == lane3) {
            int rand = UnityEngine.Random.Range(0,2);
            targetPos = rightLanes[rand];
            endVector.x = targetPos;
        } else if(xPos == lane4) {
            targetPos = lane3;
            endVector.x = lane3;
        } else {
            // The car is between lanes, probably mid-move, so it sets the shared dodgeCar flag and
            // skips this turn.
            dodgeCar = true;
            return;
        }

        StartCoroutine(smoothMovement(endVector));
        dodgeCar = false;
    }
    /// <summary>
    /// Moves the rigidbody at inverseMoveTime units per second until it is on the target; a second
    /// call while one runs leaves both driving the car.
    /// </summary>
    private IEnumerator smoothMovement(Vector3 end)
    {
        float sqrRemainingDistance = (transform.position - end).sqrMagnitude;
 
        // Loops until the squared distance is at most float.Epsilon, so the car has to reach the
        // target exactly before the coroutine ends.
        while (sqrRemainingDistance > float.Epsilon)
        {
            Vector3 newPosition = Vector3.MoveTowards(transform.position, end, inverseMoveTime * Time.deltaTime);
            rb.MovePosition(newPosition);
            sqrRemainingDistance = (transform.position - end).sqrMagnitude;
            yield return null;
        }
    }
    /// <summary>
    /// Fires only while playerAlive; driveAway clears it so a retreating boss stops shooting.
    /// </summary>
    void shootPlayer()
    {
        if (playerAlive) {
            bossMuzzle.SetActive(true);
            StartCoroutine(MuzzleHide());
            GameObject bulletClone = TinyPool.Spawn("BossBulletPool", 
                new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity, new Vector3(0.05f, 1f, 0.3f));
            // Aims the bullet at a point one unit above the player's origin, matching the one-unit
            // lift of its spawn point.
            bulletClone.transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y + 1f, player.transform.position.z));
            StartCoroutine(AfterShot());
        }
    }
    public IEnumerator MuzzleHide() {
        yield return new WaitForSeconds(0.02f);
        bossMuzzle.SetActive(false);
    }
    /// <summary>
    /// Moves the car to z = 18 and starts the attacks right away; it does not wait for the move to
    /// finish.
    /// </summary>
    public void PositionBoss2() {
        StartCoroutine(smoothMovement(new Vector3(transform.position.x, transform.position.y, 18f)));
        inPosition = true;
        if (fatBoss) {
            InvokeRepeating("dodgeTraffic", 0f, 0.5f);
        } else {
            InvokeRepeating("throwNade", 0f, 3f);
        }
    }
    /// <summary>
    /// Moves the car along -x every 0.01 seconds until stopNow is called, then arms advanceCollider
    /// and starts the attack cycle.
    /// </summary>
    public IEnumerator PositionBoss()
    {
        while (moveBackNow) {
            transform.Translate(new Vector3(-1f, 0f, 0f) * speed * Time.deltaTime);
            yield return new WaitForSeconds(0.01f);
        }

        if (!moveBackNow)
        {
            advanceCollider.SetActive(true);

            // A fat boss both dodges (every 0.5 seconds) and throws (every 1 second); a normal
            // boss only throws, every 3 seconds.
            if (fatBoss) {
                InvokeRepeating("dodgeTraffic", 0f, 0.5f);
                InvokeRepeating("throwNade", 0f, 1f);
            } else {
                InvokeRepeating("throwNade", 0f, 3f);
            }
        } 

    }
    public IEnumerator AfterShot()
    {
        yield return new WaitForSeconds(0.5f);
    }
    /// <summary>
    /// Sets red and green to full and keeps blue and alpha, so the first child mesh no longer shows
    /// red.
    /// </summary>
    void unredify()
    {
        Color oldColour = gameObject.GetComponentInChildren<MeshRenderer>().material.color;
        gameObject.GetComponentInChildren<MeshRenderer>().material.color = new Color(1f, 1f, oldColour.b, oldColour.a);
    }
    public IEnumerator Flash()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < mats1.Length; i++)
        {
            mats1[i].color = new Color(100f, 0f, 0f);
        }
    }
    /// <summary>
    /// Restores the texture saved in InitBoss, ending the white hit flash that BossShot started.
    /// </summary>
    public IEnumerator TextureFlash() {
        yield return new WaitForSeconds(0.1f);
            bossMats.mainTexture = origTexture;
    }
    /// <summary>
    /// Each call spawns a fresh grenade from the pool at the car's x and z, at height 1.5.
    /// </summary>
    void throwNade() {
        NadeParams nadeParams = new NadeParams(0f, 1.5f, -2f, gameMan, gameManScript, playerScript);
        GameObject newNade;
        if (fatBoss) {
            // A fat boss throws a larger grenade: scale (2, 3, 2) against (1, 2, 1).
            newNade = TinyPool.Spawn("NadePool", new Vector3(transform.position.x, 1.5f, transform.position.z), Quaternion.identity, new Vector3(2f, 3f, 2f));
            
        } else {
            newNade = TinyPool.Spawn("NadePool", new Vector3(transform.position.x, 1.5f, transform.position.z), Quaternion.identity, new Vector3(1f, 2f, 1f));
        }
        newNade.GetComponent<Nade>().Throw(nadeParams);
    }
    /// <summary>
    /// Ends the encounter without a death: it drops every running coroutine and repeating call,
    /// then drives the car to z = 150.
    /// </summary>
    public void driveAway()
    {
        // This also stops any pending TextureFlash or ScaleChange, so a car hit just before this
        // call keeps its hit look.
        StopAllCoroutines();
        CancelInvoke();
        StartCoroutine(smoothMovement(new Vector3(transform.position.x, transform.position.y, 150f)));
        playerAlive = false;
    }
}
