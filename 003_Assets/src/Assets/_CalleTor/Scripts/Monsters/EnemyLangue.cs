using UnityEngine;

public class EnemyLangue : MonoBehaviour
{
    //la langue est indépendnate du reste de l'ennemi lors de son éjéction
    public bool isAttachedToPlayer = false;

    #region "Animation"

    public void LancerAnimReveil()
    {
        //appelé ou evenement
    }

    public void LancerAnimSleep()
    {
        //appelé ou evenement
    }

    public void ActivateLangue()
    {
        this.isAttachedToPlayer = true;
        UnityEngine.AudioSource source = GetComponent<UnityEngine.AudioSource>();
        if (source != null)
        {
            source.Stop();
            source.Play();
        }
    }

    public void DeactivateLangue()
    {
        //on désactive la langue 
        EnemyLangues.instance.DesactiveGroup0();
    }

    public void DetacheToPlayer(EnemyLangue _langue)
    {
        //quand le joueur s'éloigne trop de la langue

        PlayerControl playerControl = GetComponentInParent<PlayerControl>();
        playerControl.SetGroupLangue(_langue);
    }

    #endregion

}
