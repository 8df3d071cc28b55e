/*
 * Plays sound clips and pooled particle effects for other scripts. Awake makes six inactive copies
 * of each prefab in Eff, parented under EffObj, and PlayEff cycles through one type's copies in
 * turn. An optional timer hides a copy again. StopEff, EffFals and EffNumFals stop or hide copies.
 */
using UnityEngine;
using System.Collections;

public class SoundScript : MonoBehaviour {
    public AudioClip[] AudioClipSound;

    //SEに音を鳴らさせる関数
    //a=音の番号

    public void PlayCoinSound()
    {
        
    }
    /// <summary>
    /// a indexes AudioClipSound and vol scales that clip's volume, so several calls can overlap.
    /// </summary>
    public void PlaySound(int a,float vol)
    {
        
        GetComponent<AudioSource>().PlayOneShot(AudioClipSound[a],vol);
    }

    public GameObject[] Eff;
    public GameObject EffObj;
    /// <summary>
    /// Row is the effect type (index into Eff), column is one of its pooled copies.
    /// </summary>
    private GameObject[,] EffClone;
    private Coroutine[,] EffCoroutine;
    /// <summary>
    /// Num[a] is the copy PlayEff uses next for type a.
    /// </summary>
    private int[] Num;
    void Awake()
    {
        // Six copies per type means a seventh play reuses the first while it may still be running.
        EffClone = new GameObject[Eff.Length,6];
        EffCoroutine = new Coroutine[Eff.Length,EffClone.GetLength(1)];
        Num = new int[Eff.Length];
        for (int i=0;i<Eff.Length;i++)
        {
            Num[i] = 0;
        }
        SetEff();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
    }
    private bool isFootStep=true;

    private bool isJumpSound = true;

    /// <summary>
    /// pos is raised by 0.1 before use. Example: Num[a] at 6 resets to 0, copy 0 plays, and Num[a]
    /// becomes 1.
    /// </summary>
    public void PlayEff(Vector3 pos,int a,float tim,float scale)
    {
        pos.y += 0.1f;
        if (Num[a] >= EffClone.GetLength(1))
        {
            Num[a] = 0;
        }
        EffClone[a,Num[a]].transform.position = pos;

        EffClone[a, Num[a]].SetActive(true);
        // With scale 0 or below the copy keeps whatever scale it last had.
        if (scale > 0)
        {
            Vector3 SmallScaleL = EffClone[a, Num[a]].gameObject.transform.localScale;
            SmallScaleL.x = scale;
            SmallScaleL.y = scale;
            SmallScaleL.z = scale;
            EffClone[a, Num[a]].gameObject.transform.localScale = SmallScaleL;
        }
        EffClone[a, Num[a]].GetComponent<ParticleSystem>().Play();
        // A reused copy's earlier timer is dropped so that it cannot hide the new play.
        if (EffCoroutine[a, Num[a]] != null)
        {
            StopCoroutine(EffCoroutine[a, Num[a]]);
        }
        // With tim 0 or below the copy stays active until EffFals or EffNumFals hides it.
        if (tim > 0)
        {
            EffCoroutine[a, Num[a]] = StartCoroutine(CoPlayEff(EffClone[a, Num[a]], tim));
        }
        Num[a]++;
    }
    IEnumerator CoPlayEff(GameObject go,float tim)
    {
        yield return new WaitForSeconds(tim);
        go.SetActive(false);
    }
    /// <summary>
    /// Stops emission but leaves the copies active.
    /// </summary>
    public void StopEff()
    {
        for(int i=0;i<EffClone.GetLength(0);i++)
        {
            for(int j=0;j<EffClone.GetLength(1);j++)
            {
                EffClone[i, j].GetComponent<ParticleSystem>().Stop();
            }
        }
    }

    public void EffFals()
    {
        for(int i=0;i<EffClone.GetLength(0);i++)
        {
            for(int j=0;j<EffClone.GetLength(1);j++)
            {
                EffClone[i, j].SetActive(false);
            }
        }
    }
    /// <summary>
    /// j is the effect type; all its copies are hidden.
    /// </summary>
    public void EffNumFals(int j)
    {
        for (int i = 0; i < EffClone.GetLength(1); i++)
        {
            EffClone[j, i].SetActive(false);
        }
    }

    private void SetEff()
    {
        for(int i=0;i<EffClone.GetLength(0);i++)
        {
            for(int j=0;j<EffClone.GetLength(1);j++)
            {
                EffClone[i,j] = Instantiate(Eff[i]);
                EffClone[i,j].transform.parent = EffObj.transform;
                EffClone[i, j].SetActive(false);
            }
        }
    }
}
