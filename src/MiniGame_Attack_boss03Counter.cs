/*
 * Forwards UseMiss to the linked boss button's MissEnemy, which removes that button.
 */
using UnityEngine;

using UnityEngine.UI;

public class MiniGame_Attack_boss03Counter : MonoBehaviour 
{   
    public MiniGame_Attack_boss03Button buttonCore;

    public void UseMiss()
    {
        buttonCore.MissEnemy();
    }
}
