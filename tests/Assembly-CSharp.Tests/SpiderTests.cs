using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The spider enemies (RPGSpider, SpidersManager, Spittle) hunting the player, in a scene built as the spider scene holds
	/// them. The animator controller's default state is Locomotion; the clips' events (OnAttack, Spit) are called when the
	/// clip would fire them, as the engine does.
	/// </summary>
	public class SpiderTests
	{
		Player _player;
		SpidersManager _manager;

		void Scene()
		{
			TestEnvironment.Fresh();
			SceneManager.LoadScene("SpiderScene");
			PlayerLoop.RunFrames(1);
			var player = new GameObject("Player") { tag = "Player" };
			_player = player.AddComponent<Player>();
			var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
			cam.transform.position = new Vector3(0, 5, -10);
			_manager = new GameObject("SpidersManager").AddComponent<SpidersManager>();
			// Only one spider attacks at a time, so the second one crowds instead.
			_manager.maxAttackers = 1;
		}

		static RPGSpider Spider(string name, Vector3 position)
		{
			var g = new GameObject(name);
			// Built inactive so RPGSpider wakes only at SetActive(true), once its children and
			// components are in place.
			g.SetActive(false);
			g.transform.position = position;
			// Faces the player at the origin.
			g.transform.LookAt(Vector3.zero);
			g.AddComponent<Animator>();
			g.AddComponent<NavMeshAgent>();
			g.AddComponent<AudioSource>();
			var head = new GameObject("Armature").transform;
			head.SetParent(g.transform, false);
			var spit = Child(Child(Child(head, "root"), "Spider_Head"), "SpitPos");
			spit.localPosition = new Vector3(0, 1, 0.5f);
			Child(g.transform, "raycaster");
			Child(g.transform, "Body").gameObject.AddComponent<SkinnedMeshRenderer>();
			var bar = Child(g.transform, "HealthBar");
			bar.gameObject.AddComponent<HealthBar>();
			Child(bar, "Fill").gameObject.AddComponent<Image>();
			var spider = g.AddComponent<RPGSpider>();
			spider.particles.goo = Child(g.transform, "Goo").gameObject.AddComponent<ParticleSystem>();
			// the spittle prefab (kept under an inactive holder, so the template itself never runs)
			var prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			var spittle = Child(prefabs.transform, "Spittle").gameObject;
			spittle.AddComponent<Spittle>();
			spider.spittle = spittle;
			g.SetActive(true);
			g.GetComponent<Animator>().Play("Locomotion");
			return spider;
		}

		static Transform Child(Transform parent, string name)
		{
			var t = new GameObject(name).transform;
			t.SetParent(parent, false);
			return t;
		}

		[Fact]
		public void TheNearestSpiderChasesAndBitesThePlayerWhileTheOthersCrowdAround()
		{
			Scene();
			// A fixed seed, so the random choices repeat from run to run.
			Random.InitState(3);
			RPGSpider near = Spider("Spider_01", new Vector3(0, 0, 2));
			RPGSpider far = Spider("Spider_02", new Vector3(0, 0, 20));
			PlayerLoop.RunSeconds(0.5f);

			// the manager gives the attack place to the nearest; the other walks to a point around the player
			Assert.Equal(0, near.spiderID);
			Assert.Equal(1, far.spiderID);
			NavMeshAgent farAgent = far.GetComponent<NavMeshAgent>();
			// The crowding point lies within maxCrowdingDistance of the player, give or take 3.
			// The extra 0.01 allows for float rounding.
			Assert.InRange(Vector3.Distance(farAgent.destination, Vector3.zero), far.maxCrowdingDistance - 3.01f, far.maxCrowdingDistance + 3.01f);

			// after its crowding turn the attacker goes into battle, chases the player and attacks it in reach
			Assert.True(PlayerLoop.RunUntil(() => near.mainState == MainState.battle && near.battleState == BattleState.closeAttack, 600));
			Assert.Equal(Vector3.zero, near.GetComponent<NavMeshAgent>().destination);
			Assert.Equal(MainState.crowding, far.mainState);
			// Called directly, as the clip event would call it. One bite leaves the player at 90.
			near.OnAttack();
			Assert.Equal(90, _player.health);

			// killed, it leaves the fight: the other spider takes its place and spits from afar
			near.ApplyDamage(100, Vector3.forward, "damage");
			Assert.True(near.IsDead);
			Assert.Equal(MainState.die, near.mainState);
			// Two frames let the manager hand the freed attack place on.
			PlayerLoop.RunFrames(2);
			Assert.Equal(0, far.spiderID);
			Assert.True(PlayerLoop.RunUntil(() => far.mainState == MainState.battle, 600));
			// Placed next to the player so the spittle reaches it within the wait below. Its hit
			// takes another 10.
			far.transform.position = new Vector3(0, 0, 1);
			far.transform.LookAt(Vector3.zero);
			PlayerLoop.RunFrames(2);
			far.Spit();
			Assert.True(PlayerLoop.RunUntil(() => _player.health < 90, 120));
			Assert.Equal(80, _player.health);
		}
	}
}
