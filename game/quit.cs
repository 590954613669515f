/// <summary>
/// On quit, reads a link from an XML file at a relative path, opens it, then ends the process at
/// once. Awake keeps the object across scene loads, so this runs in any scene.
/// </summary>
[System.Serializable]
public class quit : UnityEngine.MonoBehaviour {
	public virtual void Awake() {
		UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
	}
    
	public virtual void OnApplicationQuit() {
		LoadLinkFromXml();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
    
	public virtual void LoadLinkFromXml() {
		var filename = "BelvaRa.xml";
		var doc = new System.Xml.XmlDocument();
		string link = null;
		if (System.IO.File.Exists(filename)) {
			doc.Load(filename);
			link = null;
			var node = default(System.Xml.XmlNode);
			// Enumerating the document walks its top-level nodes. link ends as the InnerText of
			// the last node, or stays null if the file is missing.
			var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(doc);
			while (enumerator.MoveNext()) {
				node = ((System.Xml.XmlNode)(Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(System.Xml.XmlNode))));
				link = node.InnerText;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, node);
			}
		}
		UnityEngine.Application.OpenURL(link);
	}
}
