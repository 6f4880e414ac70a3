/*
 * In Awake, sets TagName as the tag of every grandchild, meaning the children of direct children.
 * The direct children and deeper levels keep their own tags. Because this runs in Awake, the tags
 * are in place before the Start methods that search by tag, such as NewTrain's.
 */
using UnityEngine;

public class TagChanger : MonoBehaviour
{
    public string TagName;
    private void Awake()
    {
        tagchanger();
    }
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    void tagchanger()
    {
        int firstchildcount = transform.childCount;
        if (firstchildcount > 0)
        {
            for (int i=0; i<firstchildcount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if(child.transform.childCount>0)
                {
                    int secondchildcount = child.transform.childCount;
                    for (int j=0;j<secondchildcount;j++)
                    {
                        GameObject child1 = child.transform.GetChild(j).gameObject;
                        child1.tag = TagName;
                    }

                }
            }
        }
    }
}
