/*
 * Stores a survey link as the text of an XML file's root element, or reads it back and opens it
 * with Application.OpenURL. Each frame, the first mouse click after the level's first second
 * starts a sound fade and a click sound. Two seconds after that click the application quits.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class surveyLink : MonoBehaviour {
	private int clickOnce;
	
	private float clickedTime;
	
	public surveyLink()
	{
	}
	
	public virtual void WriteLinkToXml()
	{
		String filename = "BFsurveyLink.xml";
		var xmlDocument = new XmlDocument();
		// A null resolver stops the loader from fetching external DTDs or entities referenced by
		// the file.
		xmlDocument.XmlResolver = null;
		XmlElement documentElement;	
		if (File.Exists(filename))
		{
			xmlDocument.Load(filename);
			documentElement = xmlDocument.DocumentElement;
		}
		else
		{
			documentElement = xmlDocument.CreateElement("link");
			xmlDocument.AppendChild(documentElement);
		}
		// Clearing the root's children and attributes leaves the link text as the only content
		// that is saved, whatever the file held before.
		documentElement.RemoveAll();
		String link = "http://www.survey-portal.example";		
		documentElement.InnerText = link;		
		xmlDocument.Save(filename);
	}
	
	public virtual void LoadLinkFromXml()
	{
		String filename = "BFsurveyLink.xml";
		var xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		String link = "http://www.survey-portal.example";
		if (File.Exists(filename))
		{
			xmlDocument.Load(filename);
			// The loop walks the document's top-level nodes, so link ends up as the text of the
			// last one. If the file is missing, the default link is opened instead.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(xmlDocument);
			while (enumerator.MoveNext())
			{
				var xmlNode = (XmlNode) enumerator.Current;
				link = xmlNode.InnerText;
				UnityRuntimeServices.Update(enumerator, xmlNode);
			}
		}
		Application.OpenURL(link);
	}
	
	public virtual void Update()
	{
		// Clicks in the level's first second are ignored, so a click carried over from the
		// previous screen does not count.
		if (!(Time.timeSinceLevelLoad <= 1))
		{
			if (Input.GetMouseButtonDown(0) && this.clickOnce == 0)
			{
				this.clickOnce = 1;
				music_sounds.soundFade = 2;				
				mus_surv.soundClick = 1;
			}
		}
		// clickOnce stays at 1 after the first click, so the timer keeps adding frame time; at 60
		// fps it passes 2 seconds after about 121 frames.
		if (this.clickOnce > 0)
		{
			this.clickedTime = this.clickedTime + Time.deltaTime;
			if (!(this.clickedTime <= 2)) 
			{
				Application.Quit();
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
