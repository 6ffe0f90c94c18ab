/*
 * Takes the three dolls that exist in the scene, found by name at start, and poses them for this
 * scene. Each doll that is found hides its placeholder, moves to a fixed world position, gets unit
 * scale and has the x, y and z parts of its local rotation zeroed. Its sticker groups have their
 * tint alpha lowered to 0.35. DestroyDoll and SetRotateDoll later act on the same dolls found
 * here.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SetDolls_215C1 : MonoBehaviour
{
	public virtual void Start () 
	{
		this.FindDoll();
	}
	
	public virtual void Update () 
	{
	}
	
	public virtual void FindDoll ()
	{
		Color tempColor = new Color();
		// GameObject.Find returns null when no active object has the name, so each branch below
		// runs only for dolls that are present.
		this.Bear = GameObject.Find("Bear_DD");
		this.BearChild = GameObject.Find("Bear");
		this.Cat = GameObject.Find("Cat_DD");
		this.CatChild = GameObject.Find("Cat");
		this.Rabbit = GameObject.Find("Rabbit_DD");
		this.RabbitChild = GameObject.Find("Rabbit");
		if (this.Bear)
		{
			// The placeholder is hidden only when the real doll is found, so it stays visible when
			// the doll is absent.
			this.tempBear.SetActive(false);
			this.Bear.gameObject.transform.position = new Vector3(-0.653F, -0.155F, -1.4F);
			this.Bear.gameObject.transform.localScale = new Vector3(1, 1, 1);
			{
				// The x, y and z parts are zeroed in three separate assignments; w keeps its old
				// value.
				Quaternion rotation = this.Bear.gameObject.transform.localRotation;
				rotation.x = 0;
				this.Bear.gameObject.transform.localRotation = rotation;
			}
			{
				Quaternion rotation = this.Bear.gameObject.transform.localRotation;
				rotation.y = 0;
				this.Bear.gameObject.transform.localRotation = rotation;
			}
			{
				Quaternion rotation = this.Bear.gameObject.transform.localRotation;
				rotation.z = 0;
				this.Bear.gameObject.transform.localRotation = rotation;
			}
		}
		if (this.BearChild)
		{
			// Only direct children named as the three sticker groups are changed, and inside each
			// group every direct child has its material tint alpha set.
			foreach (Transform tempChild in this.BearChild.transform)
			{
				if (tempChild.name == "BearSticker1" || tempChild.name == "BearSticker2" || tempChild.name == "BearSticker3")
				{
					foreach (Transform sticker in tempChild)
					{
						// Reading renderer.material gives this renderer its own material copy, so
						// other objects that share the material keep their alpha; the shader must
						// expose _TintColor.
						tempColor = sticker.gameObject.transform.renderer.material.GetColor("_TintColor");
						tempColor.a = 0.35F;
						sticker.gameObject.transform.renderer.material.SetColor("_TintColor", tempColor);
					}
				}
			}
		}
		if (this.Cat)
		{
			this.tempCat.SetActive(false);
			this.Cat.gameObject.transform.position = new Vector3(-0.52F, -0.233F, -1.154F);
			this.Cat.gameObject.transform.localScale = new Vector3(1, 1, 1);
			{
				Quaternion rotation = this.Cat.gameObject.transform.localRotation;
				rotation.x = 0;
				this.Cat.gameObject.transform.localRotation = rotation;
			}
			{
				Quaternion rotation = this.Cat.gameObject.transform.localRotation;
				rotation.y = 0;
				this.Cat.gameObject.transform.localRotation = rotation;
			}
			{
				Quaternion rotation = this.Cat.gameObject.transform.localRotation;
				rotation.z = 0;
				this.Cat.gameObject.transform.localRotation = rotation;
			}
		}
		if (this.CatChild)
		{
			foreach (Transform tempChild in this.CatChild.transform)
			{
				if (tempChild.name == "CatSticker1" || tempChild.name == "CatSticker2" || tempChild.name == "CatSticker3")
				{
					foreach (Transform sticker in tempChild)
					{
						tempColor = sticker.gameObject.transform.renderer.material.GetColor("_TintColor");
						tempColor.a = 0.35F;
						sticker.gameObject.transform.renderer.material.SetColor("_TintColor", tempColor);
					}
				}
			}
		}
		if (this.Rabbit)
		{
			this.tempRabbit.SetActive(false);
			this.Rabbit.gameObject.transform.position = new Vector3(-0.495F, -0.155F, -1.35F);
			this.Rabbit.gameObject.transform.localScale = new Vector3(1, 1, 1);
			{
				Quaternion rotation = this.Rabbit.gameObject.transform.localRotation;
				rotation.x = 0;
				this.Rabbit.gameObject.transform.localRotation = rotation;
			}
			{
				Quaternion rotation = this.Rabbit.gameObject.transform.localRotation;
				rotation.y = 0;
				this.Rabbit.gameObject.transform.localRotation = rotation;
			}
			{
				Quaternion rotation = this.Rabbit.gameObject.transform.localRotation;
				rotation.z = 0;
				this.Rabbit.gameObject.transform.localRotation = rotation;
			}
		}
		if (this.RabbitChild)
		{
			foreach (Transform tempChild in this.RabbitChild.transform)
			{
				if (tempChild.name == "RabbitSticker1" || tempChild.name == "RabbitSticker2" || tempChild.name == "RabbitSticker3")
				{
					foreach (Transform sticker in tempChild)
					{
						tempColor = sticker.gameObject.transform.renderer.material.GetColor("_TintColor");
						tempColor.a = 0.35F;
						sticker.gameObject.transform.renderer.material.SetColor("_TintColor", tempColor);
					}
				}
			}
		}
	}
	
	public virtual void DestroyDoll ()
	{
		UnityEngine.Object.Destroy(this.Bear);
		UnityEngine.Object.Destroy(this.Cat);
		UnityEngine.Object.Destroy(this.Rabbit);
	}
	
	public virtual void SetRotateDoll ()
	{
		Debug.Log("======= SetRotateDoll() ============");
		// With time 0 each doll turns 120 degrees around its local y axis at once; all three dolls
		// must have been found, because a missing one raises an exception here.
		iTween.RotateBy(this.Bear.gameObject, iTween.Hash(new object[]{"y", 120, "time", 0, "isLocal", true}));
		iTween.RotateBy(this.Cat.gameObject, iTween.Hash(new object[]{"y", 120, "time", 0, "isLocal", true}));
		iTween.RotateBy(this.Rabbit.gameObject, iTween.Hash(new object[]{"y", 120, "time", 0, "isLocal", true}));
	}
	
	public GameObject tempBear;
	
	public GameObject tempCat;
	
	public GameObject tempRabbit;
	
	private GameObject Bear;
	
	private GameObject Cat;
	
	private GameObject Rabbit;
	
	private GameObject BearChild;
	
	private GameObject CatChild;

	private GameObject RabbitChild;
}
