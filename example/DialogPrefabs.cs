/*
 * Each factory gets a named object from Engine.prefab and adds the dialog component to it. Where
 * the dialog fills in labels or a sprite at run time, child objects holding a UILabel or UISprite
 * are put under it and wired into its fields.
 */
using UnityEngine;

// The dialogs' templates ("prefabs"), built from blank placeholders with the labels and sprites the
// dialogs set. Each call builds a new template.
public static partial class Prefabs
{
	public static OkDialog okDialog()
	{
		OkDialog dialog = Engine.prefab("OkDialog").AddComponent<OkDialog>();
		dialog.text = dialogLabel("Text", dialog.transform);
		dialog.button = dialogLabel("Button", dialog.transform);
		return dialog;
	}

	public static CrewDialog crewDialog()
	{
		CrewDialog dialog = Engine.prefab("CrewDialog").AddComponent<CrewDialog>();
		// CrewDialog.setText writes text.text and portrait.spriteName, so both fields must be
		// wired here before it is called.
		dialog.text = dialogLabel("Text", dialog.transform);
		dialog.portrait = Engine.prefab("Portrait", dialog.transform).AddComponent<UISprite>();
		return dialog;
	}

	public static ImpulseBuyDialog impulseBuyDialog() { return plainDialog<ImpulseBuyDialog>("ImpulseBuyDialog"); }

	public static RateUsDialog rateUsDialog() { return plainDialog<RateUsDialog>("RateUsDialog"); }

	public static FacebookRewardDialog facebookDialog() { return plainDialog<FacebookRewardDialog>("FacebookDialog"); }

	public static GenericDialog videoRewardDialog() { return plainDialog<GenericDialog>("VideoRewardDialog"); }

	public static GenericDialog adCover() { return plainDialog<GenericDialog>("AdCover"); }

	public static FleetBonusUnlockedDialog fleetBonusDialog()
	{
		// FleetBonusUnlockedDialog.setShip fills title and description from the ship.
		FleetBonusUnlockedDialog dialog = Engine.prefab("FleetBonusDialog").AddComponent<FleetBonusUnlockedDialog>();
		dialog.title = dialogLabel("Title", dialog.transform);
		dialog.description = dialogLabel("Description", dialog.transform);
		return dialog;
	}

	// A dialog whose text is art of its own: a blank placeholder.
	static T plainDialog<T>(string name) where T : GenericDialog
	{
		// Adds no child labels. Such a dialog closes on a tap unless its type overrides OnClick,
		// as ImpulseBuyDialog does.
		return Engine.prefab(name).AddComponent<T>();
	}

	static UILabel dialogLabel(string name, Transform parent)
	{
		// As a child of the dialog, the label is destroyed along with it when GenericDialog.close
		// destroys the dialog's object.
		return Engine.prefab(name, parent).AddComponent<UILabel>();
	}
}
