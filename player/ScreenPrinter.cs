using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// What the `screen` command prints: the active scene, the menus shown, every active text,
	/// button, slider and image (named by their path under their menu), the hero and each active
	/// enemy, item and graffiti with position and HP, and the level's score.
	/// </summary>
	static class ScreenPrinter
	{
		public static string Print()
		{
			var s = new StringBuilder();
			s.AppendLine("scene: " + SceneManager.GetActiveScene().name);
			s.AppendLine("menus: " + string.Join(", ", Shown<MenuScreen>().Where(m => m.IsShown()).Select(m => m.name)));
			foreach (var menu in Shown<MenuScreen>().Where(m => m.IsShown() && m.bannerAdaptingZone != null))
				s.AppendLine("banner zone " + menu.name + ": top " + Number(menu.bannerAdaptingZone.offsetMax.y));
			foreach (var text in Shown<Text>())
				s.AppendLine("text " + PathOf(text) + ": " + text.text);
			foreach (var button in Shown<Button>())
				s.AppendLine("button " + PathOf(button) + (button.IsInteractable() ? "" : " (not interactable)"));
			foreach (var slider in Shown<Slider>())
				s.AppendLine("slider " + PathOf(slider) + ": " + Number(slider.value));
			foreach (var image in Shown<Image>().Where(i => i.sprite != null))
				s.AppendLine("image " + PathOf(image) + ": " + image.sprite.name + (image.fillAmount < 1f ? " fill " + Number(image.fillAmount) : ""));
			var hero = global::Hero.Instance as global::Hero;
			if (hero != null && hero.gameObject.activeInHierarchy)
				s.AppendLine("hero " + hero.name + " at " + Position(hero.transform) + " hp " + Number(hero.CurrentHP) + "/" + Number(hero.settings.HP) + " " + hero.HeroState.MyState);
			foreach (var enemy in Shown<Enemy>())
				s.AppendLine("enemy " + enemy.name + " at " + Position(enemy.transform) + " hp " + Number(enemy.CurrentHP));
			foreach (var item in Shown<Item>())
				s.AppendLine("item " + item.name + " at " + Position(item.transform));
			foreach (var graffiti in Shown<GraffitiSpawn>())
				s.AppendLine("graffiti " + graffiti.name + " at " + Position(graffiti.transform) + " " + SpriteOf(graffiti.graffitiImage));
			if (LevelInformation.Instance != null && LevelInformation.Instance.Rooms != null)
				s.AppendLine("camera room: " + Room(LevelInformation.Instance.Rooms.Rooms[0].Dimensions));
			if (LevelInformation.Instance != null)
				s.AppendLine("score: " + LevelManager.Instance.LevelScore + " (points " + LevelManager.Instance.LevelRawScore + ", bonus " + LevelManager.Instance.LevelBonus + ")");
			return s.ToString().TrimEnd();
		}

		static T[] Shown<T>() where T : Component
		{
			return Object.FindObjectsOfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToArray();
		}

		/// <summary>The object's path from the menu it belongs to, or its name.</summary>
		static string PathOf(Component component)
		{
			var path = component.name;
			for (var t = component.transform.parent; t != null; t = t.parent)
			{
				path = t.name + "/" + path;
				if (t.GetComponent<MenuScreen>() != null)
					break;
			}
			return path;
		}

		static string SpriteOf(Component component)
		{
			if (component is Image image)
				return image.sprite != null ? image.sprite.name : "(no sprite)";
			var renderer = component.GetComponentInChildren<SpriteRenderer>();
			return renderer != null && renderer.sprite != null ? renderer.sprite.name : "(no sprite)";
		}

		static string Position(Transform t)
		{
			return "(" + Number(t.position.x) + ", " + Number(t.position.y) + ")";
		}

		static string Room(Rect room)
		{
			return "(" + Number(room.x) + ", " + Number(room.y) + ") " + Number(room.width) + "x" + Number(room.height);
		}

		static string Number(float value)
		{
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
