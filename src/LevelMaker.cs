/*
 * Builds the level once in Start and then drives the progress slider. The saved level picks a
 * platform count. Pieces are spawned in a row along z under Container, all tinted with one
 * material chosen at random, and a finish piece goes after the last one. Update counts Container's
 * remaining children to estimate progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMaker : MonoBehaviour
{
    public GameObject[] _Platform;
    public GameObject LevelComplete;
    private float _zPos = 0;
    private Vector3 pos;
    private int Rplatform;
    public GameObject Container;
    public Material[] _color;
    private int _colorSelect;
    private int Level;
    private float numOfPlatform;
    public Slider LevelSlider;
    // Start is called before the first frame update
    void Start()
    {
        Level = PlayerPrefs.GetInt("Level", 1);
        // Levels 1 to 4 get 10 platforms, 5 to 14 get 16, 15 to 49 get 22, 50 to 99 get 40, and
        // 100 and up get 60.
        if (Level < 5)
        {
            numOfPlatform = 10;
        }
        else if (Level < 15)
        {
            numOfPlatform = 16;
        }
        else if (Level < 50)
        {
            numOfPlatform = 22;
        }
        else if (Level < 100)
        {
            numOfPlatform = 40;
        }
        else
        {
            numOfPlatform = 60;
        }
        _zPos = 0;
        _colorSelect = Random.Range(0, _color.Length);
        // The loop runs numOfPlatform + 1 times, and the last pass places the finish piece. With
        // 10 platforms, pieces sit at z 0 to 13.5 and the finish sits at z 15.
        for (int i = 0; i <= numOfPlatform; i++)
        {
            pos = new Vector3(0, -21, _zPos);
            if (i == numOfPlatform)
            {
                GameObject obj = Instantiate(LevelComplete, pos, transform.rotation);
                obj.transform.GetChild(1).GetComponent<MeshRenderer>().material = _color[_colorSelect];
                obj.transform.parent = Container.transform;
            }
            else
            {
                // The first three pieces always use prefab 0, and later ones may use any index of
                // _Platform.
                if (i < 3)
                {
                    Rplatform = 0;
                }
                else
                {
                    Rplatform = Random.Range(0, _Platform.Length);
                }

                GameObject prefab = Instantiate(_Platform[Rplatform], pos, transform.rotation);
                prefab.transform.parent = Container.transform;
                // Prefab 0 keeps its label on child 0 and its mesh on child 1. Labels show the
                // piece index i.
                if (Rplatform == 0)
                {
                    TextMesh text = (TextMesh) prefab.transform.GetChild(0).GetComponent(typeof(TextMesh));
                    text.text = "" + i;
                    prefab.transform.GetChild(1).GetComponent<MeshRenderer>().material = _color[_colorSelect];
                }

                // Prefabs 1 to 5 are split into a right half (child 0) and a left half (child 1).
                // Each half has its own mesh and its own label on its first child.
                if (Rplatform == 1 || Rplatform == 2 || Rplatform == 3 || Rplatform == 4 || Rplatform == 5)
                {
                    Transform Right = prefab.transform.GetChild(0);
                    TextMesh RText = (TextMesh) Right.transform.GetChild(0).GetComponent(typeof(TextMesh));
                    RText.text = "" + i;
                    Right.GetComponent<MeshRenderer>().material = _color[_colorSelect];
                    
                    Transform Left = prefab.transform.GetChild(1);
                    TextMesh LText = (TextMesh) Left.transform.GetChild(0).GetComponent(typeof(TextMesh));
                    LText.text = "" + i;
                    Left.GetComponent<MeshRenderer>().material = _color[_colorSelect];
                }

                _zPos += 1.5f;
            }
        }
    }

    public void Update()
    {
        // The finish piece is left out of the count. With 10 platforms, 11 children give 100 and a
        // target of 0, and 6 children give 50 and a target of 50.
        float currentV = Container.transform.childCount - 1;
        float CurrentPer = (currentV / numOfPlatform) * 100;
        Debug.Log(CurrentPer);
        float t = 25 * Time.deltaTime;
        // Lerp with t/5 moves the slider 5 × deltaTime of the remaining distance per frame, about
        // 0.083 at 60 fps, so it eases toward the target.
        LevelSlider.value = Mathf.Lerp(LevelSlider.value, 100 - CurrentPer, t/5);
    }
}
