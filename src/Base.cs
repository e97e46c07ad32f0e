/*
 * Runs one round of the stick-bridge game from a platform. The enabled Base spawns the next
 * platform at a random gap, grows a stick while the mouse button is held, lays it down on release
 * and judges whether it spans the gap. Each spawned platform gets its own disabled Base with the
 * same prefabs, texts and sound, and is enabled only when the player lands on it, so control
 * passes from platform to platform. The static count, raised in Start and lowered in OnDisable,
 * keeps a Base from spawning while another is still counted. Scoring goes through GameManager,
 * walking and falling through CharactorControll, and camera targets through CameraControll.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Base : MonoBehaviour
{
    private static int count;
    public Text scoreText;
    public Text jumpScoreText;
    public Text CoinsNumberText;
    public GameObject bridge;
    public List<GameObject> baseGrounds;
    public float speed;
    private CameraControll ccol;
    private GameObject go;
    private GameObject baseground;
    private bool isGrowning;
    private static Vector3 rotateY;
    private float bridgeDestence;
    private CharactorControll player;
    private bool down;
    private int randonIndex;
    private int highestScore;
    private int coinsNumber;
    private string scoretxt;

    public List<Texture> textuers;
    //新增3d游戏物     
    public GameObject particel;
    public Sound sound; 
    private bool rotate=true; 
    //粒子特效位置
    private Vector3 particelOffset = new Vector3(0, 2, 0);
    //底板放大的scale
    private Vector3 scale = new Vector3(1, 2, 1);

    public void SetRotate(bool rotate)
    {
        this.rotate = rotate;
    }

    //设置特效
    public void SetParticel(GameObject particel)
    {
        this.particel = particel;
    }

    public void SetBaseGrounds(List<GameObject> baseGrounds, GameObject bridge, float speed, Text text, Text jump,List<Texture> textuer,Sound sound)
    {
        this.baseGrounds = baseGrounds;
        this.bridge = bridge;
        this.speed = speed;
        scoreText = text;
        jumpScoreText = jump;
        textuers = textuer;
        this.sound = sound;
    }

    private void Start()
    {
        count++;
        highestScore = GameManager.highestScore;
        coinsNumber = GameManager.coinsNumber;
        rotateY = transform.up * -90;
        ccol = Camera.main.GetComponent<CameraControll>();
        //获取角色属性
        player = GameObject.FindWithTag("Player").GetComponent<CharactorControll>();
        // When another Base is still counted, this one keeps its cached references but spawns no
        // next platform.
        if (count > 1)
        {
            return;
        }
        //设置底板之间的距离
        bridgeDestence = Random.Range(2f, 4f);
        //随机出场底板 
        randonIndex = Random.Range(0, baseGrounds.Count);
        //生成 底板
        baseground = Instantiate(baseGrounds[randonIndex], transform.position + transform.right * bridgeDestence, transform.rotation);
        //生成底板的旋转角度
        if (rotate)
        {
            baseground.transform.Rotate(rotateY);
            rotate = false;
        }
        else
        {
            baseground.transform.Rotate(-rotateY);
            rotate = true;
        }
        baseground.name = "Cube";
        baseground.AddComponent<Base>();
        //设置底板资源
        baseground.GetComponent<Base>().SetBaseGrounds(baseGrounds, bridge, speed, scoreText, jumpScoreText,textuers,sound);
        baseground.GetComponent<Base>().SetRotate(rotate);
        baseground.GetComponent<Base>().SetParticel(particel);
        // The copy is disabled at once, so its Start, and with it the next spawn, waits until
        // JurgeBridgeLength enables it.
        baseground.GetComponent<Base>().enabled = false;
        // The prefab needs a MeshRenderer on its first child; it gets a random texture from the
        // list.
        baseground.transform.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = textuers[Random.Range(0, textuers.Count)];

        rotateY = -rotateY;
        // Starting from zero scale, the platform grows to (1, 2, 1) over half a second.
        baseground.transform.localScale = Vector3.zero;
        baseground.transform.DOScale(scale, 0.5f);
        // CameraControll.SetLookAt reads the transform given earlier to SetLocate, so SetLocate
        // must already have been called.
        ccol.SetLookAt(baseground.transform);
        ccol.SetDestence(bridgeDestence);
    }
    /// <summary>
    /// 销毁 底板
    /// </summary>
    private void OnDisable()
    {
        count--;    
    }

    private void Update()
    {
        //如果 触屏且可以触屏
        if (Input.GetMouseButtonDown(0) && GameManager.canClick == true)
        {
            PointerDowm();
            down = true;
        }
        //手指抬起 且 可触屏时
        else if (Input.GetMouseButtonUp(0) && GameManager.canClick == true && down == true)
        {
            PointerUp();
        }
        //触屏按下时候
        if (isGrowning == true)
        {
            Grown();
            // Reseeds from the clock's ticks every frame while growing.
            Random.InitState((int)System.DateTime.Now.Ticks);
        }
    }
    /// <summary>
    /// 触屏按下，创建小棍 
    /// </summary>
    private void PointerDowm()
    {
        isGrowning = true;
        // The stick is created under this platform to take its pose, then moved to this platform's
        // parent. It keeps its world pose but no longer follows the platform's scale.
        go = Instantiate(bridge, transform);
        go.transform.SetParent(go.transform.parent.parent);
        sound.PlaySound(SoundType.GrownSound);
    }
    /// <summary>
    /// 触屏抬起 且 小棍倒下
    /// </summary>
    private void PointerUp()
    {
        sound.SoundStop();
        //小棍长度小于0.3时 销毁小棍
        if (go.transform.localScale.y < 0.3f)
        {
            GameManager.canClick = true;
            isGrowning = false;
            Destroy(go);
        }
        //小棍长度大于0.3时，设置不可触屏
        else
        {
            GameManager.canClick = false;
            isGrowning = false;
            // Input stays closed until CharactorControll.Turn reopens it; JurgeBridgeLength runs
            // when the half-second fall tween ends.
            RotatePlank().OnComplete(JurgeBridgeLength);
        }
    }
    /// <summary>
    /// 触屏下长按时，缩放 小棍
    /// </summary>
    private void Grown()
    {
        go.transform.localScale += Vector3.up * Time.deltaTime * speed;
        //设置小棍长度
        if (go.transform.localScale.y > bridgeDestence + 2)
        {
            PointerUp();
        }
    }
    /// <summary>
    /// 小棍倒下
    /// </summary>
    public Tweener RotatePlank()
    {
        // Adds -90 degrees about the local Z axis over 0.5 s, which lays the upright stick flat
        // toward the next platform. RotatePlankPublic makes the same turn without returning the
        // tween.
        return go.transform.DORotate(-Vector3.forward * 90, 0.5f, RotateMode.LocalAxisAdd);
    }
    public void RotatePlankPublic()
    {
        go.transform.DORotate(-Vector3.forward * 90, 0.5f, RotateMode.LocalAxisAdd);
    }
    /// <summary>
    /// 判断小棍是否落在 底板上
    /// </summary>
    private void JurgeBridgeLength()
    {
        //如果小棍长度大于两底板间距-1 且 小于两底板间距
        if (go.transform.localScale.y > bridgeDestence - 1 && go.transform.localScale.y < bridgeDestence)
        {
            //执行加分操作
            Score();
            //角色移动到新的底盘上
            player.Walk(bridgeDestence, true, false);
            //生成新的底盘action
            baseground.GetComponent<Base>().enabled = true;
            //找到Camera 的位置
            ccol.SetLocate(baseground.transform);
            //销毁该底盘
            Destroy(this);
        }
        //如果小棍长度大于两底板间距 （小棍过长）
        else if (go.transform.localScale.y > bridgeDestence)
        {
            //找到掉落的底板 作为角色的位置
            player.FindGround(gameObject);
            //角色往前走
            player.Walk(go.transform.localScale.y + 0.5f, false, false); 
        }
        //小棍过短
        else
        {
            //找到掉落的底板 作为角色的位置
            player.FindGround(gameObject);
            // Too short: after the walk, Fall turns the stick another 90 degrees through
            // RotatePlankPublic on this Base, which FindGround handed to the player.
            player.Walk(go.transform.localScale.y + 0.5f, false, true);
        }
    }
    //添加分数
    private void Score()
    {
        //计算分数差值
        float difference = go.transform.localScale.y - bridgeDestence;
        // A stick 0.35 to 0.65 short of the gap (both bounds exclusive) counts as a centre hit.
        // For example, a gap of 3.0 and a length of 2.5 give -0.5, which plays the particle and
        // its sound and scores a growing bonus through AddScore(2, true). Any other landing scores
        // 1.
        if (difference < -0.35f && difference > -0.65f)
        {
            particel.transform.position = baseground.transform.position + particelOffset;
            particel.GetComponent<ParticleSystem>().Play();
            particel.GetComponent<AudioSource>().Play();
            scoreText.text = GameManager.AddScore(2, true).ToString();
        }
        else
        {
            scoreText.text = GameManager.AddScore(1, false).ToString();
        }
        // thisJumpScore holds the amount that AddScore has just added.
        jumpScoreText.text = "+" + GameManager.thisJumpScore;
        // The popup scales to 2 in 0.2 s, and then doscale shrinks it to 0 over 2 s.
        jumpScoreText.rectTransform.DOScale(2, 0.2f).OnComplete(doscale);
    }

    void doscale()
    {
        jumpScoreText.rectTransform.DOScale(0, 2);
    }
}
