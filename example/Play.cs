// The start: the host's part, building the level as a scene would and running the engine's loop.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Play {
	// Tagged boxes are triggers.
	static GameObject Box (string tag, float x, float y, float w, float h){
		var g = new GameObject(tag);
		g.transform.position = new(x, y, 0);
		var c = g.AddComponent<Collider2D>();
		c.size = new(w, h);
		c.isTrigger = tag != "";
		return g;
	}

	// The level; each load builds it anew.
	public static void Build (){
		Engine.Reset();
		// The floor spans x from -10 to 40 with its top at y 0; layer 8 is the bit set in the
		// player's ground mask below.
		Box("", 15, -1, 50, 2).layer = 8;
		Box("outch", 8, 1, 1, 2);
		Box("Finish", 16, 1, 1, 2);
		new GameObject("soundtrack");
		var m = Box("outch", -6, 2, 1, 1);
		m.AddComponent<Rigidbody2D>().gravityScale = 0;
		m.AddComponent<movementHautBas>();
		var p = Box("", 0, 0.5f, 1, 1);
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<Animator>();
		p.AddComponent<AudioSource>();
		p.AddComponent<AudioSource>();
		var t = p.AddComponent<teubPlayer>();
		t.GroundCheck1 = new GameObject().transform;
		t.GroundCheck1.parent = p.transform;
		t.GroundCheck1.localPosition = new(0, -0.5f, 0);
		t.ground_layers = 1 << 8;
		// Start is called on each component that has one, and only once the whole level exists.
		foreach(var g in GameObject.all) g.SendMessage("Start");
	}

	public static void Main (string[] args){
		Build();
		foreach(var a in args){
			// Appending ":0" gives a bare word such as "shield" zero steps; "right:20" splits into
			// right, 20 and 0.
			var w = (a + ":0").Split(':');
			if(a == "shield") teubPlayer.isCapote = true;
			bool touch = float.TryParse(w[0], out float x);
			// A number in place of a key is a touch at that x on Android; otherwise the platform
			// is the enum's first value and there are no touches.
			Application.platform = touch ? RuntimePlatform.Android : 0;
			Input.touches = touch ? [new Touch { position = new(x, 0) }] : [];
			Input.key = w[0];
			for(int i = int.Parse(w[1]); i > 0 && Application.requested == null; i--){
				Engine.Step(0.02f);
				Vector2 p = teubPlayer.returnVec();
				Console.WriteLine($"{Engine.time:0.00} ({p.x:0.00}, {p.y:0.00}) " + string.Join(" ", teubPlayer.animator.on));
				// An int request counts as a death: Build clears it and the steps go on. Any other
				// request stops the steps, both here and for every later argument.
				if(Application.requested is int){
					Console.WriteLine("dead");
					Build();
				}else if(Application.requested != null){
					Console.WriteLine("load " + Application.requested);
				}
			}
		}
		Console.WriteLine(Stats());
	}

	// The stats screen, updated once.
	public static string Stats (){
		var s = new GameObject();
		var txt = s.AddComponent<Text>();
		s.AddComponent<stats>();
		s.SendMessage("Start");
		s.SendMessage("Update");
		return txt.text;
	}
}
