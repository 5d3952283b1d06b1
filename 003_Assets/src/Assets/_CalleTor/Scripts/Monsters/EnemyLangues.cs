using System.Collections.Generic;
using UnityEngine;

public class EnemyLangues : MonoBehaviour
{
    public static EnemyLangues instance;

    //ces groupes sont fait dans le LDTK, mais il maximise à 10 groupes de langue avec le parent, moi mtn on sait qu'on va en avoir que 2
    public List<EnemyLangue> ListeLangueGroup0;
    public List<EnemyLangue> ListeLangueGroup1;

    public void DesactiveGroup0()
    {
        //on éjecte un groupe et on le controle 
        PlayerControl playerControl = GameObject.FindObjectOfType<PlayerControl>();

        playerControl.SendGroupLangue(this.ListeLangueGroup0);
    }
}
