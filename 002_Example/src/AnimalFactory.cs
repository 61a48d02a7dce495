using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts animals into the boxes. productIds holds, per AnimalType value, the in-app product that
/// unlocks the kind; an empty id marks a free kind.
/// </summary>
public class AnimalFactory : MonoBehaviour {
	public AnimalBox[]	boxes;
	public string[]		productIds = { "", "", "", "", "" };

	private static System.Random random = new System.Random();

	public void ClearBoxes() {
		for (int i = 0; i < boxes.Length; i++) {
			if (boxes[i].animal != null) {
				Destroy(boxes[i].animal.gameObject);
				boxes[i].animal = null;
			}
			boxes[i].dirt = 0f;
		}
	}

	public void HideAnimalNames(bool _hide) {
		for (int i = 0; i < boxes.Length; i++) {
			if (boxes[i].animal != null) {
				boxes[i].animal.nameText.gameObject.SetActive(!_hide);
			}
		}
	}

	public bool IsTypeAllowed(AnimalType _type) {
		string productId = GetAnimalIAP(_type);
		return productId == "" || Store.IngameStore.IsPurchased(productId);
	}

	public string GetAnimalIAP(AnimalType _type) {
		return productIds[(int)_type];
	}

	/// <summary>
	/// Creates an animal of a random kind among those _productId unlocks ("" for the free kinds) in
	/// the first free box. With _replaceIfFull a full shelter gives up its first box's animal (a
	/// bought animal must arrive). Returns null when no kind matches or no box is free.
	/// </summary>
	public Animal CreateRandomAnimalByType(string _productId, bool _replaceIfFull) {
		List<AnimalType> kinds = new List<AnimalType>();
		for (int i = 0; i < productIds.Length; i++) {
			if (productIds[i] == _productId) {
				kinds.Add((AnimalType)i);
			}
		}
		AnimalBox box = System.Array.Find(boxes, b => b.animal == null);
		if (box == null && _replaceIfFull && kinds.Count > 0) {
			box = boxes[0];
			Destroy(box.animal.gameObject);
		}
		if (kinds.Count == 0 || box == null) {
			Debug.Log("no animal created for product '" + _productId + "'");
			return null;
		}

		AnimalType type = kinds[random.Next(kinds.Count)];
		GameObject obj = new GameObject(type.ToString());
		obj.transform.parent = box.transform;
		obj.transform.position = box.transform.position;
		Animal animal = obj.AddComponent<Animal>();
		animal.type = type;

		// the name label follows the animal on screen like the other world labels
		GameObject label = new GameObject("Name");
		label.transform.parent = obj.transform;
		animal.nameText = label.AddComponent<UITextField>();
		animal.nameText.SetLocalizedText("ANIMAL_" + type.ToString().ToUpper());
		obj.AddComponent<Highlight>().uitext = animal.nameText;

		box.animal = animal;
		Debug.Log("new " + type + " in box " + box.gameObject.name);
		return animal;
	}
}
