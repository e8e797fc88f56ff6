using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuSkillTree
{
    public Text skillTree_title; // Skill Tree name
	public Text skillTree_categoryName; // Subcategory name
	public ScrollRect skillTree_scrollRects; // All scroll in the skill tree
	public GameObject skillTree_addButtons; // All add buttons in the skill tree
	
	public Text skillsTreeInside_Value; // Number of skill points invested in this tree
	public Image[] skillPoint_images; // All image points that represent the skill points invested in the tree
    public MenuSkillTree_singleSkill[] skills; // Skills in this skill tree
}

[System.Serializable]
public class MenuSkillTree_singleSkill
{
	public RandomIntValue pointsValue; // Bonus points which the single skill uses
    public GameObject activeImage; // "Used" skill GameObject
    public Text skillDescription; // Text which explain what this skill does for the player
}
