/*
 * Save handler for ActiveObject_usable: writes an _usable marker only while the usable is still
 * active, plus _search while it has a searchObject. On load a missing _usable marker finishes it
 * with afterSucces(false); otherwise a missing _search marker clears its searchObject.
 */
using UnityEngine;

public class SaveElement_Usable : SaveElement {

	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			ActiveObject_usable myObject= gameObject.GetComponent<ActiveObject_usable>();
			
			if(myObject != null && myObject.isActive)
			{
				if(myIdentifier == string.Empty)
				{
					GenerateIdentifier();
				}
				
				
				writer.Write(true,myIdentifier +"_usable");
				
				if(myObject.searchObject != null)
				{
					writer.Write(true,myIdentifier +"_search");
				}
			}
		}
	}
	
	public override void Load(ES2Reader reader)
	{
		if(myIdentifier == string.Empty)
		{
			GenerateIdentifier();
		}
		
		if(!reader.TagExists(myIdentifier +"_usable"))
		{
			ActiveObject_usable myObject= gameObject.GetComponent<ActiveObject_usable>();
			
			if(myObject != null)
			{
				myObject.afterSucces(false);
			}
		}
		else if(!reader.TagExists(myIdentifier +"_search"))
		{
			ActiveObject_usable myObject= gameObject.GetComponent<ActiveObject_usable>();
			
			if(myObject != null)
			{
				myObject.searchObject = null;
			}
		}
	}
}
