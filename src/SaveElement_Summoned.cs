/*
 * Saves a separately referenced enemy, mySummonedObject, rather than a component on this object:
 * while it is alive its transform, subLevelID, optional _search marker and active state are
 * written. On load those values are restored onto that enemy and its active state reapplied; if
 * the transform or subLevelID tag is missing, this holder object is destroyed instead.
 */
using UnityEngine;

public class SaveElement_Summoned : SaveElement {

	public ActiveObject_enemy mySummonedObject;

	public override void Save(ES2Writer writer)
	{
		if(isActive && mySummonedObject && !mySummonedObject.enemyStats.isDead)
		{
				if(myIdentifier == string.Empty)
				{
					GenerateIdentifier();
				}

				writer.Write(mySummonedObject.gameObject.transform,myIdentifier +"_transform");
				writer.Write(mySummonedObject.subLevelID,myIdentifier +"_subLevelID");


				if(mySummonedObject.searchObject != null)
				{
					writer.Write(true, myIdentifier +"_search");
				}
			
			// Stores whether the enemy is currently active, so Load can show or hide it again.
			writer.Write(mySummonedObject.gameObject.activeSelf, myIdentifier +"_summoned");

		}




	}
	
	public override void Load(ES2Reader reader)
	{
		if(myIdentifier == string.Empty)
		{
			GenerateIdentifier();
		}


		if(reader.TagExists(myIdentifier +"_transform") && reader.TagExists(myIdentifier +"_subLevelID"))
		{

			if(mySummonedObject)
			{
				reader.Read(myIdentifier +"_transform",  mySummonedObject.gameObject.transform);

				mySummonedObject.subLevelID= reader.Read<int>(myIdentifier +"_subLevelID");
					
				if(!reader.TagExists(myIdentifier +"_search"))
				{
					mySummonedObject.searchObject= null;
				}

				// Save writes _summoned in the same branch as _transform, so the check above
				// implies it exists.
				bool isSummoned = reader.Read<bool>(myIdentifier +"_summoned");

				mySummonedObject.gameObject.SetActive(isSummoned);


			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
