/*
 * Builds the level track along z by instantiating hurdles, gems, colour-change gates and the level
 * end. Each batch places 4 to 6 hurdles, spaced `difference` apart, with two gems per hurdle. If
 * the level still needs more hurdles, it asks GameManager for the next colour, places a gate
 * tinted with it, and fires the wave event. That event handler calls spwangates again. SendMessage
 * and the event both run synchronously, so one gameStarted call lays out the whole level before
 * returning.
 */
using UnityEngine;
using DynamicFogAndMist;

public class PoolManager : MonoBehaviour
{
    public GameObject hurrdlePrefab,colorChangerGate,
        levelEndPrefab,gem;
    public Transform gemContainer;
    public GameManager gm;
    public float radius;
    public int totalHurrdleCounter;
    ObjectPooler objectPooler;
    public float totalGeneratedDistance=6f;
    public float difference = 6f;

    

    void Start()
    {
        // Subscribes to the wave event on Start. OnDestroy removes the handler so a destroyed
        // manager is not called.
        GameManager.OnnextWaveOfhurrdles += GameManager_OnnextWaveOfhurrdles;
        objectPooler = ObjectPooler.Instance;
    }

    private void GameManager_OnnextWaveOfhurrdles(GameManager gameManager)
    {
        // Stops the chain of waves once the level's hurdle count is reached.
        if (totalHurrdleCounter < LeveleManager.numberOfHurrdle)
        {
            spwangates();
            
        }
       
    }

    public void gameStarted()
    {
        spwangates();
       

    }
   
    /// <summary>
    /// Example with 10 hurdles, difference 6 and a starting distance of 6: a batch of 5 places
    /// hurdles at z 12 to 36 and a gate at 42. The next batch starts at 48, and when the tenth
    /// hurdle is placed, the level end goes 6 + 5 further on.
    /// </summary>
    public void spwangates()
    {
        int index = randomIndexForColorChanger();
        for (int i = 0; i < index; i++)
        {
            totalHurrdleCounter++;
            totalGeneratedDistance += difference;
            Instantiate(hurrdlePrefab, new Vector3(0, 0, totalGeneratedDistance), hurrdlePrefab.transform.rotation);

            gemsDistribution(totalGeneratedDistance);
            // Ends the batch early so no hurdle is placed past the level's count.
            if (totalHurrdleCounter >= LeveleManager.numberOfHurrdle)
            {
                totalGeneratedDistance +=  difference;
                
                Instantiate(levelEndPrefab, new Vector3(-1.25f, -0.421f, totalGeneratedDistance + 5), levelEndPrefab.transform.rotation);
                break;
            }
         
        }
        if (totalHurrdleCounter < LeveleManager.numberOfHurrdle)
        {
            gm.SendMessage("nextWaveColorChoose");
            totalGeneratedDistance += difference;
            
            var go = Instantiate(colorChangerGate, new Vector3(-0.824f, -0.406f, totalGeneratedDistance ), colorChangerGate.transform.rotation);
            var mat = go.transform.GetComponentInChildren<MeshRenderer>().material;
                mat.SetColor("_EmissionColor", GameManager.color);
            gm.SendMessage("genrateNextWaveOfHurrdles");
        }

       
      
    }
    int randomIndexForColorChanger()
    {
        // Integer Random.Range excludes 7, so a batch holds 4, 5 or 6 hurdles.
        return Random.Range(4, 7);
    }

    private void OnDestroy()
    {
        GameManager.OnnextWaveOfhurrdles -= GameManager_OnnextWaveOfhurrdles;
    }
    void gemsDistribution(float z)
    {
      
            // i = 1 and 2 give angles of 60 and 120 degrees. The negated cosine and sine place the
            // gems at (−0.5r, −0.866r) and (0.5r, −0.866r), on the lower part of the tunnel. Each
            // gem's z is a random float between 2 and 6 past the hurdle.
            for (int i = 1; i < 3; i++)
            {
                float angle = i * Mathf.PI / 3;
                Vector3 pos = new Vector3(-Mathf.Cos(angle) * radius, -Mathf.Sin(angle) * radius, Random.Range(z+2,z+6));
                GameObject go = Instantiate(gem, pos, gem.transform.rotation);
                go.transform.SetParent(gemContainer);
            }


        

    }
   
}
