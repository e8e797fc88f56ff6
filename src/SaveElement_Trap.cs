/*
 * Save handler for ActiveObject_trap: writes a _trap marker only while the trap is still active,
 * plus _search while it has a searchObject. On load a missing _trap marker finishes the trap with
 * afterSucces(false); otherwise a missing _search marker clears its searchObject.
 */
using UnityEngine;

public class SaveElement_Trap : SaveElement {

	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			ActiveObject_trap myObject= gameObject.GetComponent<ActiveObject_trap>();
			
			if(myObject != null && myObject.isActive)
			{
				if(myIdentifier == string.Empty)
				{
					GenerateIdentifier();
				}
				
				
				writer.Write(true,myIdentifier +"_trap");
				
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
		
		if(!reader.TagExists(myIdentifier +"_trap"))
		{
			ActiveObject_trap myObject= gameObject.GetComponent<ActiveObject_trap>();
			
			if(myObject != null)
			{
				myObject.afterSucces(false);
			}
		}
		else if(!reader.TagExists(myIdentifier +"_search"))
		{
			ActiveObject_trap myObject= gameObject.GetComponent<ActiveObject_trap>();
			
			if(myObject != null)
			{
				myObject.searchObject = null;
			}
		}
	}
}
