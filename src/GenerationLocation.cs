using UnityEngine;

/// <summary>
/// Endless road built from two sections that leapfrog. The section left behind jumps ahead of the
/// other by the fixed gap between them.
/// </summary>
public class GenerationLocation : MonoBehaviour {

    public GameObject curLevel;//самый первый начальный
    public GameObject nextLevel;//следующий

    private GameObject movedLevel;

    public static GenerationLocation Instanse;

    private GameObject seredina1;//первая, которую заменять будем
    private GameObject seredina2;//вторая, которую заменять будем
    private GameObject curSeredina;//текущая появляющаяся


    private Vector3 nextPosition;


    private float dlinaLevela;//длина между 2 частями карты,
    //которые сами будут меняться 

    private float dis;
    private float posY;//пока не изменяемый, но легко можно поменять под высоту
    private float posZ;////пока не изменяемый, но легко можно поменять

    void Start () {
        // Instanse is set here, so no trigger may call ReplacePartOfMap before this Start has run.
        Instanse = this;
        seredina1 = curLevel.transform.FindChild("seredina").gameObject;
        seredina2 = nextLevel.transform.FindChild("seredina").gameObject;
        // The gap is measured once from the starting positions. Sections at z 0 and 100 give a gap
        // of 100, so the first replacement puts curLevel at 200.
        dlinaLevela = Mathf.Abs(nextLevel.transform.position.z - curLevel.transform.position.z);

        curSeredina = seredina1;
    }

    private bool replaceFirstPart = true;//первой заменим первую часть карты,
    //затем - вторую, затем снова - первую...

    public void ReplacePartOfMap()
    {
        nextPosition = nextLevel.transform.position;
        nextPosition.z += dlinaLevela;

        curLevel.SetActive(false);
        curLevel.transform.position = nextPosition;
        curLevel.SetActive(true);

        // Re-arms the marker of the section that was just moved ahead, ready for the next
        // replacement.
        curSeredina.tag = "seredina";

        movedLevel = curLevel;
        curLevel = nextLevel;
        nextLevel = movedLevel;
        // The toggle keeps curSeredina pointing at the marker inside curLevel after the swap.
        if (replaceFirstPart)
        {
            curSeredina = seredina2;
        }
        else
        {
            curSeredina = seredina1;
        }
        replaceFirstPart = !replaceFirstPart;
    }
}
