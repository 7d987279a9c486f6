/*
 * Wrecks the bike when this object's trigger touches something tagged Ground. It detaches the
 * listed body parts under physics, spawns the blast prefab here and disables itself. After one
 * second it shows overGamePage and freezes time, unless the page is already showing.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Respawn : MonoBehaviour
{

    public GameObject[] bikebodyParts;
    public GameObject blast;
    public GameObject overGamePage;
    private WheelJoint2D[] wheelJoints;

    // Use this for initialization
    void Start()
    {
    }




    void OnTriggerEnter2D(Collider2D colInfo)
    {
        if (colInfo.CompareTag("Ground"))
        {
            DetachChildrens("BikeBody");
            Instantiate
   ( blast,
       transform.position,
       Quaternion.identity );
            this.enabled = false;
            StartCoroutine("Dpanel");
        }
    }

    public void DetachChildrens(string name)
    {
        if (name == null)
            return;

    

        GameObject obj = GameObject.Find(name);

        foreach (GameObject child in bikebodyParts)
        {
            // Unlike the yakit case in MenuManager, the parts keep solid colliders here, so they
            // land on the ground instead of falling through it.
            child.GetComponent<PolygonCollider2D>().isTrigger = false;
            child.AddComponent<Rigidbody2D>();
            child.GetComponent<Rigidbody2D>().gravityScale = 1f;
        }

            obj.transform.DetachChildren();

    }

    IEnumerator Dpanel()
    {
        // One second of scaled time passes before the page appears.
        yield return new WaitForSeconds(1f);

        if (!overGamePage.activeInHierarchy)
        {
            overGamePage.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
