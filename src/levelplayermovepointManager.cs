/*
 * On start, moves the assigned camera to the position and rotation of the point indexed by the
 * saved curvelevel, then records the camera's resulting local position in StartV.
 */
using UnityEngine;

public class levelplayermovepointManager : MonoBehaviour
{
    public Transform[] point;								//主角每个关卡所在的节点
    public Vector3 StartV;									//相机初始化到的坐标
    public GameObject mainCamera;					        //设定摄像机

    void Start()
    {
        initialize();
    }

    void Update()
    {
    }

    public void initialize()
    {
        mainCamera.transform.position = point[PlayerPrefs.GetInt("curvelevel")].position;
        mainCamera.transform.rotation = point[PlayerPrefs.GetInt("curvelevel")].rotation;
        StartV = mainCamera.transform.localPosition;
    }
}
