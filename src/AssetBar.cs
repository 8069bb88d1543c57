/*
 * Manages a vertical inventory bar whose children are slots, and each collected item is moved into
 * the first free position by sibling index. The static takenAssetSpace array marks which positions
 * are taken. A displaced empty slot is pushed to lastSibling, the end of the list, so positions
 * stay lined up with the flags. Merge and remove methods clear the emptied slot's flag and hide
 * its contents, and selected holds the picked item. AcitvateAssetDelay claims a slot and blocks
 * clicks, and one second later Delay runs AcitvateAssetWithDelay to animate the item and re-enable
 * clicks. Start creates the flag array, so it must run before any of these.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssetBar : MonoBehaviour
{
    public GameObject[] assets,assetsOnScene;
    /// <summary>
    /// The selected item is static, so it is shared by every bar instance.
    /// </summary>
    public static GameObject selected;
    /// <summary>
    /// One flag per child of the bar, indexed by sibling position; its size is fixed to the child
    /// count at Start.
    /// </summary>
    static bool[] takenAssetSpace;
    /// <summary>
    /// The last child index; moving a child here pushes it to the end of the layout.
    /// </summary>
    static int lastSibling;
    VerticalLayoutGroup vlg;

    public static AssetBar instance;
    int index;

    void Awake(){
        instance=this;
    }
    // Start is called before the first frame update
    void Start()
    {
        vlg = GetComponent<VerticalLayoutGroup>();
        // The item counter is reset each time a bar starts.
        AssetItemMouseController.counter=0;
        // The bar's parent canvas renders with the main camera.
        transform.parent.GetComponent<Canvas>().worldCamera=Camera.main;
        lastSibling=transform.childCount-1;
        takenAssetSpace=new bool[transform.childCount];
        CalculateAssetBar();
    }
    void CalculateAssetBar(){
        // Padding and spacing are tuned per aspect ratio, and any ratio not listed takes the
        // default values.
        switch (SetCameraFieldOfView.myAspectRatio)
        {
            case SetCameraFieldOfView.AspecRatio._10_15:
                vlg.padding.top = -23;
                vlg.padding.bottom = -23;
                vlg.spacing = 92.0f;
                break;
            case SetCameraFieldOfView.AspecRatio._10_16:
                vlg.padding.top = -21;
                vlg.padding.bottom = -17;
                vlg.spacing = 71.0f;
                break;
            case SetCameraFieldOfView.AspecRatio._9_15:
                vlg.padding.top = -11;
                vlg.padding.bottom = -11;
                vlg.spacing = 68.0f;
                break;
            case SetCameraFieldOfView.AspecRatio._9_16:
                vlg.padding.top = 3;
                vlg.padding.bottom = 3;
                vlg.spacing = 70.0f;                                         
                break;
            case SetCameraFieldOfView.AspecRatio._1_2:
                vlg.padding.top = 29;
                vlg.padding.bottom = 29;
                vlg.spacing = 29.0f;
                break;
            case SetCameraFieldOfView.AspecRatio._1_19:
                vlg.padding.top = 15;
                vlg.padding.bottom = 15;
                vlg.spacing = 29.0f;
                break;  
            case SetCameraFieldOfView.AspecRatio._3_4:
                vlg.padding.top = -37;
                vlg.padding.bottom = -37;
                vlg.spacing = 104.0f;
                break;    
            default:
                vlg.padding.top = -6;
                vlg.padding.bottom = 5;
                vlg.spacing = 70.0f;
                break;
        }  
        
    }
    public static void MergeAssets(GameObject asset1,GameObject asset2,GameObject newAsset){
        // Frees asset2's slot and sends asset1's slot to the end. newAsset then takes asset1's old
        // position, so that flag stays true; for example, with asset1's slot at 2 and lastSibling
        // 5, the slot moves to 5 and newAsset goes to 2.
        takenAssetSpace[asset2.transform.parent.GetSiblingIndex()]=false;
        int lastSiblingIndex=asset1.transform.parent.GetSiblingIndex();
        asset1.transform.parent.SetSiblingIndex(lastSibling);
        asset2.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
        asset1.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
        asset1.transform.parent.gameObject.SetActive(false);
        // Every child of asset2's slot is hidden, the item and anything else placed there.
        for (int i = 0; i < asset2.transform.parent.childCount; i++)
        {
            asset2.transform.parent.GetChild(i).gameObject.SetActive(false);
        }        
        newAsset.transform.SetSiblingIndex(lastSiblingIndex);
        newAsset.SetActive(true);        
        selected = null;
        
    }

    public static void MergeWithoutChange(GameObject asset1,GameObject asset2){
        asset2.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
        asset1.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
        // Only asset2's slot is freed and its background image hidden, and asset1 stays in place
        // unchanged.
        takenAssetSpace[asset2.transform.parent.GetSiblingIndex()]=false;
        asset2.transform.parent.gameObject.GetComponent<Image>().enabled=false;       
        asset2.GetComponent<AssetBarItem>().Deactivate();
        asset2.gameObject.SetActive(false);

        for (int i = 0; i < asset2.transform.parent.childCount; i++)
        {
            asset2.transform.parent.GetChild(i).gameObject.SetActive(false);
        }        
        selected=null;
    }

    public void AcitvateAsset(int indexInArray){
        // While an item is selected, the new item is not placed; only the selected item's
        // Deactivate is called.
        if(selected!=null){
            Debug.Log("AcitvateAsset");
            selected.GetComponent<AssetBarItem>().Deactivate();
        }else{
            // Takes the first free position: the empty slot there moves to the end and the item
            // takes its index. When every flag is true, nothing is placed and no animation starts.
            for (int i = 0; i < takenAssetSpace.Length; i++)
            {
                if(takenAssetSpace[i]==false){
                    transform.GetChild(i).SetSiblingIndex(lastSibling);
                    assets[indexInArray].transform.SetSiblingIndex(i);
                    takenAssetSpace[i]=true;
                    assetsOnScene[indexInArray].GetComponent<AssetToAssetbar>().AddToAssetAnimStart();
                    break;
                }
            }
        }
        
    }

    public void ActivateFromAssetbar(int indexInArray){
                    // This is the same placement as AcitvateAsset but it ignores any current
                    // selection.
                    for (int i = 0; i < takenAssetSpace.Length; i++)
            {
                if(takenAssetSpace[i]==false){
                    transform.GetChild(i).SetSiblingIndex(lastSibling);
                    assets[indexInArray].transform.SetSiblingIndex(i);
                    takenAssetSpace[i]=true;
                    assetsOnScene[indexInArray].GetComponent<AssetToAssetbar>().AddToAssetAnimStart();
                    break;
                }
            }
    }

    public void AcitvateAssetAsFirstSibling(int indexInArray){
        if(selected!=null){
            selected.GetComponent<AssetBarItem>().Deactivate();
        }else{
            Debug.Log("Uso u takenAssetSpace");
            // Puts the item at index 0; the marks of the slots before its old place move up one
            // with them.
            int oldIndex = assets[indexInArray].transform.GetSiblingIndex();
            assets[indexInArray].transform.SetSiblingIndex(0);
            // Array.Copy handles the overlap as if the source were copied first. For example, with
            // oldIndex 3 and flags T,T,F,x, the result is x,T,T,F, and then index 0 is set to
            // T,T,T,F.
            System.Array.Copy(takenAssetSpace, 0, takenAssetSpace, 1, oldIndex);
            takenAssetSpace[0] = true;
            assetsOnScene[indexInArray].GetComponent<AssetToAssetbar>().AddToAssetAnimStart();
        }
        
    }

    public void RemoveFromAssets(GameObject assetForRemove){
        // Unlike the merges, this takes the slot itself, so the flag index is the slot's own
        // sibling index.
        takenAssetSpace[assetForRemove.transform.GetSiblingIndex()]=false;
        assetForRemove.GetComponent<Image>().enabled=false;
        assetForRemove.transform.GetChild(0).GetComponent<AssetBarItem>().Deactivate();
        assetForRemove.transform.GetChild(0).gameObject.SetActive(false);
    }
    public void AcitvateAssetDelay(int indexInArray)
    {
        // Remembered for Delay, which runs one second later with no arguments.
        index = indexInArray;
        Invoke("Delay", 1);
        // The slot is claimed now but the animation waits; meanwhile clicks on every item's first
        // child are disabled.
        for (int i = 0; i < takenAssetSpace.Length; i++)
        {
            if (takenAssetSpace[i] == false)
            {
                transform.GetChild(i).SetSiblingIndex(lastSibling);
                assets[indexInArray].transform.SetSiblingIndex(i);
                takenAssetSpace[i] = true;
                for (int j = 0; j < assets.Length; j++)
                {
                    Debug.Log(assets[j].name);
                    assets[j].transform.GetChild(0).GetComponent<UIObjectClickEvents>().DisableAll();

                }
                break;
            }
        }
    }
    public void AcitvateAssetWithDelay(int indexInThis)
    {
        if (selected != null)
        {
            selected.GetComponent<AssetBarItem>().Deactivate();
        }
        // The item already took its slot in AcitvateAssetDelay, so it is found there, selection or
        // not.
        {
            for (int i = 0; i < takenAssetSpace.Length; i++)
            {
                // Looks for the item among the first takenAssetSpace.Length children; if it is not
                // found there, no animation plays and clicks stay disabled.
                if (transform.GetChild(i) == assets[indexInThis].transform)
                {
                    assetsOnScene[indexInThis].GetComponent<AssetToAssetbar>().AddToAssetAnimStart();
                    for (int j = 0; j < assets.Length; j++)
                    {
                        assets[j].transform.GetChild(0).GetComponent<UIObjectClickEvents>().EnableAll();
                    }
                    break;
                }
            }
        }

    }
    public void ClearSelected(){
        selected=null;
    }

    /// <summary>
    /// Clears the selection and makes the second child's image transparent on each asset that has
    /// more than one child.
    /// </summary>
    public void DeseltAll(){
        selected=null;
        for (int i = 0; i < assets.Length; i++)
            {
                if(assets[i].transform.childCount>1){
                    if(assets[i].transform.GetChild(1).gameObject != null){
                        Color temp=assets[i].transform.GetChild(1).gameObject.GetComponent<Image>().color;
                        temp.a=0;
                        assets[i].transform.GetChild(1).gameObject.GetComponent<Image>().color=temp;
                    }
                }
            }
    }
    /// <summary>
    /// Runs by Invoke from AcitvateAssetDelay with the stored index.
    /// </summary>
    void Delay()
    {
        AcitvateAssetWithDelay(index);
    }

    /// <summary>
    /// Moves the asset to index 0 without touching takenAssetSpace.
    /// </summary>
    public void SetAsFirstSibling(GameObject asset)
    {
        asset.transform.SetAsFirstSibling();
    }

}
