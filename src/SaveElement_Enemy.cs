/*
 * Saves a living enemy's transform and subLevelID, plus an _search marker while it has a
 * searchObject; dead enemies write nothing. On load both tags must exist to restore position and
 * subLevelID; otherwise the enemy is finished with afterSucces(false) and destroyed.
 */
using UnityEngine;

public class SaveElement_Enemy : SaveElement {

	public override void Save(ES2Writer writer)
	{
		if(isActive)
		{
			ActiveObject_enemy myObject= gameObject.GetComponent<ActiveObject_enemy>();
			
			if(myObject != null && !myObject.enemyStats.isDead)
			{
				if(myIdentifier == string.Empty)
				{
					GenerateIdentifier();
				}


				writer.Write(gameObject.transform,myIdentifier +"_transform");
				writer.Write(myObject.subLevelID,myIdentifier +"_subLevelID");


				if(myObject.searchObject != null)
				{
					writer.Write(true, myIdentifier +"_search");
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

		
		ActiveObject_enemy myActive= gameObject.GetComponent<ActiveObject_enemy>();


		if(reader.TagExists(myIdentifier +"_transform") && reader.TagExists(myIdentifier +"_subLevelID"))
		{
			reader.Read(myIdentifier +"_transform",  gameObject.transform);
			
			if(myActive)
			{
				// The _search check runs only when the enemy component exists; a missing tag
				// clears its searchObject.
				myActive.subLevelID= reader.Read<int>(myIdentifier +"_subLevelID");

				if(!reader.TagExists(myIdentifier +"_search"))
				{
					myActive.searchObject= null;
				}
			}
		}
		else
		{
			myActive.afterSucces(false);
			Destroy(gameObject);

		}
	}
}
