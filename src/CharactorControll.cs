using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 角色控制类
/// Moves and turns the player with DOTween, and starts the fall and the game-over flow.
/// </summary>
public class CharactorControll : MonoBehaviour
{
    private Animator animator;
    //角色转向，在 0 与 1 之间交替
    private int type;
    private Base baseGround;
    public Sound sound;
    //角色转向的度数 
    private float angle = 90f;
    private Vector3 temp = new Vector3(0,0.5f,0);
    private void Start()
    {
        animator = GetComponent<Animator>();
        // Starts the run from the score GameManager.InsGameManager restored after a revive, else 0.
        GameManager.score = GameManager.reLifeScore;
        //第一步的转向
        Turn();
    }
    /// <summary>
    /// 跳跃动画
    /// </summary>
    public void JumpAnimation()
    {
        animator.Play("Jump");
    }
    /// <summary>
    /// 行走动画
    /// </summary>
    public void WalkAnimation()
    {
        animator.Play("Walk");
    }
    /// <summary>
    /// 掉落动画
    /// </summary>
    public void FallAnimation()
    {
        animator.Play("Falling");
    }

    public void Fall()
    {
        Rotate();
        FallNotRotate();
    }
    private void FallNotRotate()
    {
        sound.PlaySound(SoundType.PlayerDieSound);
        // Looping is turned off so the death sound plays once; the walk sound left it on.
        sound.Loop(false);
        FallAnimation();
        //添加刚体与重力
        gameObject.AddComponent<Rigidbody>();
        // An interstitial is shown on every fall, or loaded when none is ready.
        AdmobInterface.instance.ShowInterstitialIE();
        //gameOver
        GameObject.FindWithTag("UI").GetComponent<UI>().GameOver();
    }
    //找到角色的位置
    public void FindGround(GameObject baseGrounds)
    {
        baseGround = baseGrounds.GetComponent<Base>();
    }
    /// <summary>
    /// 角色摔倒时，小棍散开
    /// </summary>
    private void Rotate()
    {
        try
        {
            baseGround.RotatePlankPublic();
        }
        catch(Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// 角色走动
    /// </summary>
    /// <param name="destence">走动直线距离</param>
    /// <param name="win">是否成功走到新地块</param>
    public void Walk(float destence, bool win, bool rotate)
    {
        WalkAnimation();
        sound.PlaySound(SoundType.PlayerWalkSound);
        sound.Loop(true);
        //成功走到新地块，设定到达新地块回调函数，转向并且设置canclick为true 
        if (win)
        {
            // Tween time is 0.5 seconds per unit of distance; 3 units takes 1.5 seconds.
            transform.DOLocalMove(transform.position + transform.forward * destence, 0.5f * destence).OnComplete(Turn);
        }
        //走判定回调函数
        else if(rotate)
        {
            transform.DOLocalMove(transform.position + transform.forward * destence, 0.5f * destence).OnComplete(Fall);
        } 
        else
        {
            // Walks 0.2 further than the bridge so the player steps off its end, while the
            // duration still uses the shorter distance.
            transform.DOLocalMove(transform.position + transform.forward * (destence + 0.2f), 0.5f * destence).OnComplete(FallNotRotate); 
        }
    }
    /// <summary>
    /// 角色转向
    /// </summary>
    public void Turn()
    {
        //将角色转向从0 到 1 交替 
        if (type == 0)
        {
            type = 1;
        }
        else
        {
            type = 0;
        }
        //播放角色跳跃动画
        JumpAnimation();
        //向 角色+y轴正方向 转向90度
        transform.DORotate(transform.up * angle * type, 0.2f);
        //角色可触屏
        SetCanClick();
        sound.PlaySound(SoundType.JumpSound);
        sound.Loop(false);
    }
    //设置 角色可触屏
    private void SetCanClick()
    {
        GameManager.canClick = true;
    }
}
