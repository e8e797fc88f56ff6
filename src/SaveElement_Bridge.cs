/*
 * Save handler for ActiveObject_usableBridge: writes an _usable marker only while the bridge is
 * still active, plus an _search marker while it has a searchObject. On load a missing _usable
 * marker finishes the bridge with afterSucces(false); otherwise a missing _search marker clears
 * its searchObject.
 */
using UnityEngine;

public class SaveElement_Bridge : SaveElement {
	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			ActiveObject_usableBridge myObject= gameObject.GetComponent<ActiveObject_usableBridge>();
			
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
			ActiveObject_usableBridge myObject= gameObject.GetComponent<ActiveObject_usableBridge>();
			
			if(myObject != null)
			{
				myObject.afterSucces(false);
			}
		}
		else if(!reader.TagExists(myIdentifier +"_search"))
		{
			ActiveObject_usableBridge myObject= gameObject.GetComponent<ActiveObject_usableBridge>();
			
			if(myObject != null)
			{
				myObject.searchObject = null;
			}
		}
	}
}
