/*
 * Base save component: each object writes boolean marker tags keyed by its GameObject name, and on
 * load a missing _element marker means the object was already resolved, so its ActiveObject is
 * finished with afterSucces(false). Subclasses override Save and Load for other component types
 * but reuse myIdentifier and GenerateIdentifier.
 */
using UnityEngine;

public class SaveElement : MonoBehaviour {

	/// <summary>
	/// Empty until Awake runs; Save and Load regenerate it if they are called first.
	/// </summary>
	protected string myIdentifier = string.Empty;

	[HideInInspector]
	public  bool isActive = true;

	// Use this for initialization
	void Awake () 
	{
		GenerateIdentifier();
	}

	protected void GenerateIdentifier()
	{
		myIdentifier= gameObject.name;
	}
	
	public virtual void Save(ES2Writer writer)
	{
		if(isActive)
		{
			ActiveObject myObject= gameObject.GetComponent<ActiveObject>();

			if(myObject != null)
			{
				if(myIdentifier == string.Empty)
				{
					GenerateIdentifier();
				}

				writer.Write(true, myIdentifier +"_element");
				
				if(myObject.searchObject != null)
				{
					writer.Write(true, myIdentifier +"_search");
				}
			}
		}
	}
	
	public virtual void Load(ES2Reader reader)
	{
		if(myIdentifier == string.Empty)
		{
			GenerateIdentifier();
		}

		// A present _element tag with no _search tag instead clears the object's searchObject.
		if(!reader.TagExists(myIdentifier +"_element"))
		{
			ActiveObject myObject= gameObject.GetComponent<ActiveObject>();
			if(myObject != null)
			{
				myObject.afterSucces(false);
			}
		}
		else if(!reader.TagExists(myIdentifier +"_search"))
		{
			ActiveObject myObject= gameObject.GetComponent<ActiveObject>();
			if(myObject != null)
			{
				myObject.searchObject = null;
			}
		}
	}

	public void TurnOff()
	{
		// Once turned off, Save writes no tags, so the next Load treats the object as finished.
		isActive = false;
	}

	public void DestroyThat()
	{
		Destroy(this);
	}

}
