/*
 * Singleton object pool for players, enemies, floating text, UI element icons, HP bars and gold.
 * Each Create method hands back an inactive pooled instance after turning it on, or instantiates a
 * new one and adds it to its list. DesObj gives an object back by turning it off. Players, enemies
 * and texts load their prefabs from Resources by name and reuse only instances whose name matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolPlayer : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so calls made before this object wakes find null.
    /// </summary>
    public static PoolPlayer Instance; 

	/// <summary>
	/// Each list keeps every instance it has created, active or not; no entry is ever removed.
	/// </summary>
	List<Transform> player;
	List<Transform> enemy;
	List<Transform> helmet;
	List<Transform> weapon;
	List<Transform> texthp;
	List<Transform> uiElemnt;
	List<Transform> uiHp;
	List<Transform> gold;

	public GameObject iconElement;
	public GameObject hp;
	public GameObject g;
    private void Awake()
    {
		
        Instance=this;
		player= new List<Transform>();
		enemy=new List<Transform>();
		helmet=new List<Transform>();
		weapon=new List<Transform>();
		texthp=new List<Transform>();
		uiElemnt=new List<Transform>();
		uiHp=new List<Transform>();
		gold=new List<Transform>();
    }


	/// <summary>
	/// The empty-list branch and the fall-through give the same result: a new gold object is made
	/// only when every pooled one is active. The search is linear in the pool size.
	/// </summary>
	public Transform CreateGold()
	{
		if(gold.Count<=0)
		{	
			GameObject created=Instantiate(g);
			// Every gold instance gets the same name, since gold is not matched by name.
			created.name="gold";
			gold.Add(created.transform);
			return created.transform;
		}
		else
		{
			for(int i=0;i<gold.Count;i++)
			{
				if(!gold[i].gameObject.activeInHierarchy)
				{
					gold[i].gameObject.SetActive(true);
					return gold[i];
				}
			}
			GameObject created=Instantiate(g);
			created.name="gold";
			gold.Add(created.transform);
			return created.transform;		
		}
	}
	public Transform CreateUIElement()
	{
		if(uiElemnt.Count<=0)
		{	
			GameObject created=Instantiate(iconElement);
			// Naming the copy after the prefab drops Unity's "(Clone)" suffix.
			created.name=iconElement.name;
			uiElemnt.Add(created.transform);
			return created.transform;
		}
		else
		{
			for(int i=0;i<uiElemnt.Count;i++)
			{
				if(!uiElemnt[i].gameObject.activeInHierarchy)
				{
					uiElemnt[i].gameObject.SetActive(true);
					return uiElemnt[i];
				}
			}
			GameObject created=Instantiate(iconElement);
			created.name=iconElement.name;
			uiElemnt.Add(created.transform);
			return created.transform;		
		}
	}
	public Transform CreateUIHp()
	{
		if(uiHp.Count<=0)
		{	
			GameObject created=Instantiate(hp);
			created.name=hp.name;
			uiHp.Add(created.transform);
			return created.transform;
		}
		else
		{
			for(int i=0;i<uiHp.Count;i++)
			{
				if(!uiHp[i].gameObject.activeInHierarchy)
				{
					uiHp[i].gameObject.SetActive(true);
					return uiHp[i];
				}
			}
			GameObject created=Instantiate(hp);
			created.name=hp.name;
			uiHp.Add(created.transform);
			return created.transform;		
		}
	}

	/// <summary>
	/// name serves both as the path under Resources/Player and as the match key. Renaming the copy
	/// to name is what lets the loop below find it again, because otherwise Unity's "(Clone)"
	/// suffix would block reuse.
	/// </summary>
	public Transform CreatePlayer(string name)
	{
		if(player.Count<=0)
		{	
			// If no prefab exists under that path, Resources.Load returns null and Instantiate
			// throws.
			GameObject created=(GameObject)Instantiate(Resources.Load("Player/"+name));
			created.name=name;
			player.Add(created.transform);
			return created.transform;
		}
		else
		{
			for(int i=0;i<player.Count;i++)
			{
				if(player[i].name==name && !player[i].gameObject.activeInHierarchy)
				{	
					player[i].gameObject.SetActive(true);
					return player[i];
				}
			}
			GameObject created=(GameObject)Instantiate(Resources.Load("Player/"+name));
			created.name=name;
			player.Add(created.transform);
			return created.transform;			
		}
	}
	/// <summary>
	/// Same scheme as CreatePlayer, using the Resources/Enemy folder.
	/// </summary>
	public Transform CreateE(string name)
	{
		if(enemy.Count<=0)
		{	
			GameObject created=(GameObject)Instantiate(Resources.Load("Enemy/"+name));
			created.name=name;
			enemy.Add(created.transform);
			return created.transform;
		}
		else
		{
			for(int i=0;i<enemy.Count;i++)
			{
				if(enemy[i].name==name && !enemy[i].gameObject.activeInHierarchy)
				{
					enemy[i].gameObject.SetActive(true);
					return enemy[i];
				}
			}
			GameObject created=(GameObject)Instantiate(Resources.Load("Enemy/"+name));
			created.name=name;
			enemy.Add(created.transform);
			return created.transform;			
		}
	}
	/// <summary>
	/// Par is used only when a new instance is made; a reused text keeps the parent it already has.
	/// </summary>
	public Transform CreatTxt(string name,Transform Par)
	{
		if(texthp.Count<=0)
		{	
			// The name is loaded from the Resources root with no folder prefix.
			GameObject created=(GameObject)Instantiate(Resources.Load(name),Par);
			created.name=name;
			texthp.Add(created.transform);
			return created.transform;
		}
		else
		{
			for(int i=0;i<texthp.Count;i++)
			{
				if(texthp[i].name==name && !texthp[i].gameObject.activeInHierarchy)
				{
					texthp[i].gameObject.SetActive(true);
					return texthp[i];
				}
			}
			GameObject created=(GameObject)Instantiate(Resources.Load(name),Par);
			created.name=name;
			texthp.Add(created.transform);
			return created.transform;			
		}
	}

	/// <summary>
	/// Turning the object off is all it takes to return it; the next Create call of that kind can
	/// hand it out again.
	/// </summary>
	public void DesObj(Transform trs)
	{
		trs.gameObject.SetActive(false);
	}
}
