/*
 * Saves this dagger point's transform under an _transform tag while it exists. On load the
 * transform is restored, or, when no tag was saved, the level manager's currentExpDaggers is
 * incremented and the object destroyed.
 */
using UnityEngine;

public class SaveElement_DaggerPoint : SaveElement {

	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			DaggerPoint myObject= gameObject.GetComponent<DaggerPoint>();
			
			if(myObject != null)
			{
				if(myIdentifier == string.Empty)
				{
					GenerateIdentifier();
				}
				
				writer.Write(gameObject.transform,myIdentifier +"_transform");
			}
		}
	}
	
	public override void Load(ES2Reader reader)
	{
		if(myIdentifier == string.Empty)
		{
			GenerateIdentifier();
		}

		
		if(reader.TagExists(myIdentifier +"_transform"))
		{
			reader.Read(myIdentifier +"_transform",  gameObject.transform);
		}
		else
		{
			LevelManager levelManager =GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();

			if(levelManager)
			{
				levelManager.currentExpDaggers ++;
			}

			Destroy(gameObject);
		}


	}
}
