/*
 * Writes an _element marker while active; on load, a missing marker calls DestroyThat on this
 * object's Level3_bossTrigger.
 */
using UnityEngine;

public class SaveElement_Level3Boss : SaveElement {

	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			
			if(myIdentifier == string.Empty)
			{
				GenerateIdentifier();
			}
			
			writer.Write(true, myIdentifier +"_element");
			
			
			
			
		}
	}
	
	public override void Load(ES2Reader reader)
	{
		if(myIdentifier == string.Empty)
		{
			GenerateIdentifier();
		}



		if(!reader.TagExists(myIdentifier +"_element"))
		{
			gameObject.GetComponent<Level3_bossTrigger>().DestroyThat();

		}
			
		
	}
}
