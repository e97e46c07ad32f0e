/*
 * Eases the camera toward a fixed offset of (-5, 10, -5) from a midpoint between two platforms,
 * closing a share of the remaining distance each frame. Movement starts only after SetLocate;
 * SetLookAt computes the midpoint from both positions, so SetLocate must come first.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour
{
    private Transform cameraLocate;
    private Transform cameraLockAt;
    private float destence;

    private Vector3 pos;
    private Vector3 temp = new Vector3(-1 ,2, -1);
    private Vector3 offSet = new Vector3(-5, 10, -5);
    private Vector3 center;

    public float speed;
    public float Ytime;
    public float forward;

    private void LateUpdate()
    {
        if (cameraLocate != null)
        {
            transform.position = Vector3.Lerp(transform.position, offSet + center, Time.deltaTime * speed);
        }
    }
    public void SetLocate(Transform trans)
    {
        cameraLocate = trans;
    }
    public void SetDestence(float destence)
    {
        this.destence = destence;
    }

    public void SetLookAt(Transform trans)
    {
        cameraLockAt = trans;
        center = cameraLocate.position * 0.5f + cameraLockAt.position * 0.5f;
    }
}
