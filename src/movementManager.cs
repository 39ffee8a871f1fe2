/*
 * Exposes a static instance, set in Start, that plays a named Animation clip on a child called
 * enemy, hostage or boss of a given object.
 */
using UnityEngine;

public class movementManager : MonoBehaviour
{
    public static movementManager movementmanager;
    void Start()
    {
        movementmanager = this;
    }

    void Update()
    {
    }

    public void movementEnemyPlay(GameObject obj,string str)
    {
        // Throws if the child or its Animation component is missing.
        obj.transform.FindChild("enemy").GetComponent<Animation>().Play(str);
    }
    public void movementHostagePlay(GameObject obj,string str)
    {
        obj.transform.FindChild("hostage").GetComponent<Animation>().Play(str);
    }
    public void movementBossPlay(GameObject obj,string str)
    {
        obj.transform.FindChild("boss").GetComponent<Animation>().Play(str);
    }
    void OnGUI()
    {
    }
}
