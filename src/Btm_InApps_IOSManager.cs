/*
 * Only records itself in the static mee field when it starts.
 */
using UnityEngine;




public class Btm_InApps_IOSManager : MonoBehaviour
{

    public static Btm_InApps_IOSManager mee;

    void Start()
    {
        mee = this;
    }

}
