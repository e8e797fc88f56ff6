/*
 * Save handler for ActiveObject_npc: the _usable marker is written only while the NPC has not been
 * talked to or has no correctAnswer entries, with an _search marker while a searchObject remains.
 * Load mirrors the other handlers: a missing _usable marker finishes the NPC with
 * afterSucces(false), otherwise a missing _search marker clears its searchObject.
 */
using UnityEngine;

public class SaveElement_Npc : SaveElement {

	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			ActiveObject_npc myObject= gameObject.GetComponent<ActiveObject_npc>();
			
			if(myObject != null)
			{
				if(!myObject.alreadyTalk || myObject.correctAnswer == null || myObject.correctAnswer.Length == 0)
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
	}
	
	public override void Load(ES2Reader reader)
	{
		if(myIdentifier == string.Empty)
		{
			GenerateIdentifier();
		}
		
		if(!reader.TagExists(myIdentifier +"_usable"))
		{
			ActiveObject_npc myObject= gameObject.GetComponent<ActiveObject_npc>();
			
			if(myObject != null)
			{
				myObject.afterSucces(false);
			}
		}
		else if(!reader.TagExists(myIdentifier +"_search"))
		{
			ActiveObject_npc myObject= gameObject.GetComponent<ActiveObject_npc>();
			
			if(myObject != null)
			{
				myObject.searchObject = null;
			}
		}
	}
}
