using UnityEngine;

public class TireSizeC : MonoBehaviour {
    public Object prefab;


    public string uniqueName = "wheelsch";
    public int width = 195;
    public int profile = 60;
    public int rimsize = 14;

    public GameObject model1;

    public int offsideSlider;
    public float tireOffset = 1.0f;
    public bool generateCollider = false;

    public bool manualUpdate = true;

    public float diameterOfRim = 0.0f;
    public float radiusOfTire  = 0.0f;

    public GameObject rimModel;
    public GameObject rim;

    [HideInInspector]
    public int RearRimNum;

    /// <summary>
    /// GetComponentsInChildren includes this object's own MeshFilter, so it is deactivated in the
    /// loop and switched back on at the end.
    /// </summary>
    public void Combine(){
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++){
            combine[i].mesh = meshFilters[i].GetComponent<MeshFilter>().sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.active = false;
        }

        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        transform.gameObject.active = true;
    }


    public void ReloadWheel()
    {
    }

    public void CreateWheel()
    {
        transform.name = "wheelsch";

        // Old children are removed first so FindChild never finds a stale Tire or Rim. MakeStuff
        // needs model1 and rim, which the two steps before it set.
        CleanUp();
        CreateTire();
        CreateRim();
        MakeStuff();
    }

    public void CleanUp(){
        //if there is an rim or wheel object already destroy it
        if (transform.FindChild("Tire")) DestroyImmediate(transform.FindChild("Tire").gameObject, true);
        if (transform.FindChild("Rim")) DestroyImmediate(transform.FindChild("Rim").gameObject, true);
    }

    public void CreateTire(){

        // The tire prefab must have a child named "Side" with a MeshFilter.
        Object prefab = Resources.Load("tire");

        GameObject tire = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

        //give the tire the right name
        tire.name = "Tire";
        tire.transform.parent = transform;   //set tire as a child of the wheel

        //set local position and rotation of the tire
        tire.transform.localPosition = Vector3.zero;
        tire.transform.localRotation = Quaternion.identity;

        // The side mesh is copied so Resize edits this tire's own copy, not the prefab mesh shared
        // by every other tire.
        model1 = tire.transform.FindChild("Side").gameObject;  //grab the child which holds the side of the tire

         //get the mesh and create a duplicate of it (not a link)
         
            model1.GetComponent<MeshFilter>().sharedMesh = Instantiate(model1.GetComponent<MeshFilter>().sharedMesh);

     
    }


    public void CreateRim()
    {
        GameObject rim;
    

            // rimModel must be assigned before this runs.
            rim = Instantiate(rimModel, Vector3.zero, Quaternion.identity);
            rim.name = "Rim";
            rim.transform.parent = transform;   //set rim as child of the wheel
                                                //set local position and rotation of the rim
            rim.transform.localPosition = Vector3.zero;
        rim.transform.localRotation = Quaternion.identity;

        this.rim = rim;

    }

    public void MakeStuff()
    {
        
        // Converts rim size from inches to meters: 25 gives 25 × 2.54 / 100 = 0.635.
        diameterOfRim = DiameterOfRim(rimsize);   //calculate the diametr of the rim
        // Sidewall height ignores width. Profile 30 passes 90, giving 90 × 0.9 / 10 / 100 = 0.081,
        // so radius = 0.081 + 0.3175 = 0.3985.
        radiusOfTire = ProfileOfTire(width,profile * 3) + (diameterOfRim * 0.5f);   //calculate the radius of the tire
                                                                                                           //width and diam of the rim
        rim.transform.localScale = new Vector3(width / 1000.0f / 0.315f, diameterOfRim, diameterOfRim);

        //width diam radius of the tire
        model1.transform.localScale = new Vector3(width / 1000.0f / 0.315f, diameterOfRim, diameterOfRim);



        // The width scale above treats 315 as 1: width 297 gives 297 / 1000 / 0.315 ≈ 0.943. With
        // the numbers above, amount = 0.68 × 0.797 / 0.635 ≈ 0.853.
        float amount = (0.68f * radiusOfTire * 2.0f) / diameterOfRim;
        Resize(model1, amount);

       
    }


    public float DiameterOfRim(int inch){ return inch * 2.54f / 100.0f; }
    public float ProfileOfTire(float szerokosc, float profil){ return profil * (profil / 100.0f) / 10.0f / 100.0f; }

    /// <summary>
    /// Vertices 36 to 71 and 144 to 179, both ends included, are left as they are. Every other
    /// vertex has x scaled by tireOffset and y and z scaled by amount.
    /// </summary>
    public void Resize(GameObject model1, float amount){
        Mesh meshToResize = model1.GetComponent<MeshFilter>().sharedMesh;
        Vector3[] veritce = meshToResize.vertices;

        for (int i = 0; i < veritce.Length; i++){
            if (!InRange(36, 71, i) && !InRange(144, 179, i))
                veritce[i] = setVectorLength(veritce[i], amount);
        }

        meshToResize.vertices = veritce;
        meshToResize.RecalculateBounds();
        meshToResize.RecalculateNormals();
        meshToResize.Optimize();
    }

    /// <summary>
    /// Lengthens the vector by size units along its own direction, e.g. length 2 plus 0.5 gives
    /// length 2.5.
    /// </summary>
    public Vector3 addVectorLength(Vector3 vector, float size){
        float magnitude = Vector3.Magnitude(vector); //get the magnitude of the source vector
        magnitude += size;  //adding desired size
        Vector3 vectorNormal = Vector3.Normalize(vector);
        return Vector3.Scale(vectorNormal, new Vector3(magnitude, magnitude, magnitude));  //returning new vector with new size
    }

    /// <summary>
    /// Same as multiplying x by tireOffset and y and z by size. A zero vector stays zero, since its
    /// normal is zero.
    /// </summary>
    public Vector3 setVectorLength(Vector3 vector, float size){
        float magnitude = Vector3.Magnitude(vector); //get the magnitude of the source vector
        float siz = magnitude;
        magnitude *= size;  //scaling by desired size
        Vector3 vectorNormal = Vector3.Normalize(vector);
        return Vector3.Scale(vectorNormal, new Vector3((siz * tireOffset), magnitude, magnitude));  //returning new vector with new size
    }

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    public bool InRange(int liczba1, int liczba2, int zasieg){
        if (zasieg >= liczba1 && zasieg <= liczba2) return true;
        return false;
    }
}
