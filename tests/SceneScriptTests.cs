/*
 * Tests four scene scripts. The back key closes the pop-up and then taps the topmost visible back
 * button. The about label is filled only on its first enable. Child meshes are merged into one
 * mesh per material. The debug manager removes its own object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest {
    // Counts the taps that reach a back button.
    class Taps : MonoBehaviour {
        public int count;

        void Tapped(){
            count++;
        }
    }

    static Taps BackButton(GameObject parent, string name){
        // The button targets itself with "Tapped" and is tagged BackButton, so each tap that
        // reaches it adds one to its Taps count.
        GameObject button = Button(parent, name, null, "Tapped");
        button.GetComponent<UIButtonMessage>().target = button;
        button.tag = "BackButton";
        return button.AddComponent<Taps>();
    }

    static void PressBack(KeyCode key){
        // The frame after the key press gives the handler a chance to act on the key.
        Host.PressKey(key);
        Host.Frame();
    }

    [Fact]
    public void BackKeyReachesTheTopmostBackButton(){
        new GameObject("Handler").AddComponent<BackButtonHandler>();
        GameObject tutorial = new GameObject("TutorialPanel");
        GameObject forge = new GameObject("ItemForge");
        Taps forgeBack = BackButton(forge, "ForgeBack");
        GameObject about = new GameObject("Panel_about");
        Taps aboutBack = BackButton(about, "AboutBack");
        Taps tagged = BackButton(null, "Tagged");
        Taps pause = BackButton(null, "btnPause");
        pause.gameObject.tag = "Untagged";
        ButtonAction ok = new ButtonAction(tagged.gameObject, "Tapped");
        PopUpManager.GetInstance().Show("Title", "Message", PopUpManager.PopUpButtons.OkAndCancel, ok);

        // While TutorialPanel is active, Escape leaves the pop-up open; once the panel is hidden,
        // Escape closes it without running the OK action.
        PressBack(KeyCode.Escape);
        Assert.True(GameObject.Find("PopUp"));
        tutorial.SetActive(false);
        PressBack(KeyCode.Escape);
        Assert.False(GameObject.Find("PopUp"));
        Assert.Equal(0, tagged.count);

        // Five presses are made while the forge, the about panel and the tagged button are hidden
        // in turn and time is finally stopped; together they tap each of the four buttons exactly
        // once.
        PressBack(KeyCode.Space);
        forge.SetActive(false);
        PressBack(KeyCode.Space);
        about.SetActive(false);
        PressBack(KeyCode.Space);
        tagged.gameObject.SetActive(false);
        PressBack(KeyCode.Space);
        Time.timeScale = 0;
        PressBack(KeyCode.Space);
        Assert.Equal(new int[] { 1, 1, 1, 1 }, new int[] { forgeBack.count, aboutBack.count, tagged.count, pause.count });
    }

    [Fact]
    public void AboutTextIsFilledOnTheFirstEnable(){
        Program.StartUp(SystemLanguage.Portuguese);
        GameObject label = new GameObject("AboutLabel");
        label.AddComponent<UILabel>();
        label.AddComponent<AboutText>();
        // Adding AboutText fills the label straight away with the Portuguese version text.
        Assert.Equal("Versão 1.8.9 (F)", label.GetComponent<UILabel>().text);

        label.GetComponent<UILabel>().text = "";
        label.SetActive(false);
        label.SetActive(true);
        // Re-enabling the label leaves it empty, so only the first enable writes the text.
        Assert.Equal("", label.GetComponent<UILabel>().text);
    }

    static GameObject Part(GameObject parent, string name, Material material, Vector3 position){
        GameObject part = Child(parent, name);
        part.transform.localPosition = position;
        // Each part is one triangle at its local position, drawn with a single shared material.
        part.AddComponent<MeshFilter>().sharedMesh = new Mesh() { vertices = new Vector3[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0) }, triangles = new int[] { 0, 1, 2 } };
        part.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { material };
        return part;
    }

    [Fact]
    public void ChildrenAreCombinedIntoOneMeshAMaterial(){
        Material stone = new Material(), wood = new Material();
        GameObject level = new GameObject("Level");
        level.transform.localPosition = new Vector3(10, 0, 0);
        // The level is moved and scaled, so combining must carry the vertices into the same world
        // positions.
        level.transform.localScale = new Vector3(2, 2, 2);
        GameObject[] parts = { Part(level, "Wall", stone, new Vector3(1, 0, 0)), Part(level, "Floor", stone, new Vector3(0, 0, 3)), Part(level, "Door", wood, new Vector3(0, 2, 0)) };
        // The part with a disabled renderer is left out, so the wood mesh has only Door's 3
        // vertices.
        Part(level, "Hidden", wood, Vector3.zero).renderer.enabled = false;
        level.AddComponent<CombineChildren>();

        Host.Frame();
        MeshFilter[] combined = level.GetComponentsInChildren<MeshFilter>().Where(filter => filter.gameObject.name == "Combined mesh").ToArray();
        Assert.Equal(2, combined.Length);
        MeshFilter stoneMesh = combined.Single(filter => filter.renderer.material == stone);
        MeshFilter woodMesh = combined.Single(filter => filter.renderer.material == wood);
        // Wall and Floor share stone, so their two triangles become indices 0 to 5 in one mesh.
        Assert.Equal(new int[] { 0, 1, 2, 3, 4, 5 }, stoneMesh.mesh.triangles);
        Assert.Equal(3, woodMesh.mesh.vertices.Length);
        Vector3[] whereTheyWere = parts.SelectMany(part => part.GetComponent<MeshFilter>().sharedMesh.vertices.Select(part.transform.localToWorldMatrix.MultiplyPoint)).ToArray();
        Vector3[] whereTheyAre = new MeshFilter[] { stoneMesh, woodMesh }.SelectMany(filter => filter.mesh.vertices.Select(filter.transform.localToWorldMatrix.MultiplyPoint)).ToArray();
        // The combined vertices sit exactly where the Wall, Floor and Door vertices were in the
        // world, in that order.
        Assert.Equal(whereTheyWere, whereTheyAre);
        Assert.All(parts, part => Assert.False(part.renderer.enabled));
    }

    [Fact]
    public void DebugManagerRemovesItsObject(){
        new GameObject("DebugManager").AddComponent<DebugZenneliaManager>();
        // The object is already gone right after the component is added.
        Assert.False(GameObject.Find("DebugManager"));
    }
}
