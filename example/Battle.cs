// The battle scene "scene1": the managers in the order in which each Start finds what it reads, the
// player's camera rig, the level, hostage and boss points of the eleven levels, the HUD, and the prefabs
// of enemies, hostages, bosses, the bullet and the effects, shaped as the scripts walk them.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Objects are created and wired inside one call, before any frame runs. The click sounds for
    /// music.ui_playSound are gathered by Clicks() on the last line, after every Button in this
    /// scene has added its UIPlaySound.
    /// </summary>
    static void Battle()
    {
        musicManager music = Add<musicManager>("musicManager");
        Add<movementManager>("movementManager");
        effectsManager effects = Add<effectsManager>("effectsManager");
        // The chain player → cameraObj → MainCamera is relied on by Targets, which finds the
        // camera by the name "MainCamera" and reads the pan only when the camera's parent is named
        // "cameraObj".
        GameObject player = Obj("player"), cameraObj = Obj("cameraObj", player), mainCamera = Obj("MainCamera", cameraObj);
        Camera camera = mainCamera.AddComponent<Camera>();
        GameObject bulletPosition = Obj("bulletPosition", mainCamera);
        // This is in the camera's local frame, where z points forward: the muzzle point sits one
        // unit below the camera and two units ahead of it.
        bulletPosition.transform.localPosition = new Vector3(0, -1, 2);
        GameObject shouqiang = Obj("shouqiang", player), gunObj = Obj("gunObj", shouqiang);
        // The gensui script sits on shouqiang, a sibling of cameraObj under player, and is handed
        // cameraObj.
        gensui follow = shouqiang.AddComponent<gensui>();
        follow.cam = cameraObj;
        GameObject levels = Obj("levelPointManager"), hostages = Obj("hostageManager");
        levels.AddComponent<levelPointManager>();
        hostages.AddComponent<hostageManager>();
        // The eleven levels each get 9 enemy points in a row at z 220, 20 apart, and 5 hostage
        // points at z 90, 30 apart. For example, enemy point i = 8 lands at x = -80 + 160 = 80,
        // and hostage point 4 lands at x = -60 + 120 = 60. Names repeat across levels, but each
        // set sits under its own parent.
        for (int l = 0; l < 11; l++)
        {
            GameObject level = Obj("level" + l, levels), hostageLevel = Obj("hostageLevelPoint" + l, hostages);
            for (int i = 0; i < 9; i++) Obj("lp" + i, level).transform.position = new Vector3(-80 + 20 * i, 0, 220);
            for (int i = 0; i < 5; i++) Obj("lp" + i, hostageLevel).transform.position = new Vector3(-60 + 30 * i, 0, 90);
        }
        GameObject enemies = Obj("enemyManager");
        enemyManager e = enemies.AddComponent<enemyManager>();
        GameObject players = Obj("playerManager");
        playerManager p = players.AddComponent<playerManager>();
        GameObject cameras = Obj("cameraManager");
        cameraManager c = cameras.AddComponent<cameraManager>();
        levelplayermovepointManager points = Add<levelplayermovepointManager>("levelplayermovepointManager");
        gameManager g = Add<gameManager>("gameManager");
        GameObject hud = Obj("uigameManager");
        uigameManager u = hud.AddComponent<uigameManager>();
        GameObject adjustment = Obj("moveadjustment");
        adjustment.AddComponent<playermoveadjustment>().ui_gamemanager = hud;

        g.playerManagerObj = players;
        g.enemyManagerObj = enemies;
        g.levelPointManagerObj = levels;
        g.hostageManagerObj = hostages;
        g.uigameManagerObj = hud;
        g.cameraManagerObj = cameras;

        // This field receives the player root, not the MainCamera object.
        points.mainCamera = player;
        // The eleven move points become children of the manager's own object, in index order.
        // Point i sits at height 12 and z = -2i, so point 10 is at z -20.
        points.point = Enumerable.Range(0, 11).Select(i => Obj("point" + i, points.gameObject).transform).ToArray();
        for (int i = 0; i < 11; i++) points.point[i].position = new Vector3(0, 12, -2 * i);

        c.camObj = camera;
        c.moveadjustmentObj = adjustment;
        c.cameraMoveSpeed = 20;
        c.i_secondaryCameraMoveSpeed = 60;

        p.mainCamera = mainCamera;
        p.cameraObj = cameraObj;
        p.bulletPosition = bulletPosition.transform;
        p.shouqiangObj = shouqiang;
        p.gunObj = gunObj;
        p.levelplayermovepointObj = points.gameObject;
        p.enemyManagerObj = enemies;
        p.gunkuObj = Add<gunmongxing>("gunku", gunObj);
        // Each entry of GunModels gets one inactive child under gunku, named "gun" plus the model,
        // from "gun00" to "gun32". Array index and GunModels index therefore match.
        p.gunkuObj.gun = GunModels.Select(m => Obj("gun" + m, p.gunkuObj.gameObject, false)).ToArray();
        // The sideways limits widen by 2 per level: level 0 allows -30 to 30, and level 10 allows
        // -50 to 50.
        for (int l = 0; l < 11; l++)
        {
            p.min_zuo_move[l] = -30 - 2 * l;
            p.max_you_move[l] = 30 + 2 * l;
        }
        p.bulletObj = BulletPrefab();

        GameObject ground = Obj("ground");
        // The ground is one sphere of radius 100000, centred 100000 below the origin. Its top
        // touches y = 0, because -100000 + 100000 = 0.
        ground.transform.position = new Vector3(0, -100000, 0);
        ground.AddComponent<Collider>().radius = 100000;
        e.enemyParent = Obj("enemyParent");
        e.hostageParent = Obj("hostageParent");
        e.bossParent = Obj("bossParent");
        // The boss target is a point 40 units ahead on z.
        e.bossmubiao = Obj("target");
        e.bossmubiao.transform.position = new Vector3(0, 0, 40);
        e.levelPointManagerObj = levels;
        e.hostageManagerObj = hostages;
        // The four boss points are children of the enemy manager's object. Array index equals the
        // suffix of "bosspoint".
        e.bossPointManager = new[] { new Vector3(0, 0, 300), new Vector3(60, 0, 300), new Vector3(-60, 0, 320), new Vector3(100, 0, 280) }
            .Select((v, i) => { GameObject b = Obj("bosspoint" + i, enemies); b.transform.position = v; return b.transform; }).ToArray();
        // The order is walker, runner, infected. Only index 2 is built with the infected flag.
        e.enemyObj = new[] { EnemyPrefab("walker", false), EnemyPrefab("runner", false), EnemyPrefab("infected", true) };
        e.hostageObj = new[] { HostagePrefab("man"), HostagePrefab("woman") };
        e.enemyBossObj = new[] { BossPrefab("bear"), BossPrefab("bigbear") };

        // A length of 0 means Effect adds no effectsdelete to danheng; it carries a Bullet
        // instead. showblood gets a 1 s delete time and qiangguang 0.2 s.
        effects.danheng = Effect("danheng", 0);
        effects.danheng.AddComponent<Bullet>();
        effects.showblood = Effect("showblood", 1);
        effects.qiangguang = Effect("qiangguang", 0.2f);

        GameObject ui = Obj("UI Root");
        u.gunmode = new int[2];
        u.zhuyaoquObj = Obj("zhuyaoqu", ui);
        u.ui_switchGunKey = Button(u.zhuyaoquObj, "shoot", hud);
        Button(u.zhuyaoquObj, "swappedGuns", hud);
        u.kaijinganniu = Button(u.zhuyaoquObj, "kickoff", hud);
        Button(u.zhuyaoquObj, "huanzidan", hud);
        u.zantingObj = Button(u.zhuyaoquObj, "zanting", hud);
        // These two buttons send on press, not on click. UIButtonMessage.OnPress sends only when
        // isPressed is true and the trigger is OnPress, and OnClick then does nothing, so a press
        // followed by a click sends once.
        foreach (string m in new[] { "leftTranslation", "rightTranslation" })
            Button(u.zhuyaoquObj, m, hud).GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
        u.czidanNumber = Label(u.zhuyaoquObj, "rounds");
        u.mzidanNumber = Label(u.zhuyaoquObj, "clip");
        u.guntuObj = Enumerable.Range(0, 4).Select(i => Obj("gunicon" + i, u.zhuyaoquObj)).ToArray();
        u.zhunxingObj = Obj("crosshair", u.zhuyaoquObj);
        // The scope and the combo panel start hidden. So do the pause, shengli, shibai and flash
        // panels below.
        u.jujijing = Obj("scope", u.zhuyaoquObj, false);
        u.lianjiObj = Obj("combo", u.zhuyaoquObj, false);
        u.lianjiObj.AddComponent<combo>();
        u.ui_lianjishu = Label(u.lianjiObj, "combocount");
        u.movejoystickObj = Obj("movejoystick", ui);
        u.movejoystickObj.AddComponent<EasyJoystick>();
        u.zanting1Obj = Obj("pause", ui, false);
        Button(u.zanting1Obj, "jixu", hud);
        Button(u.zanting1Obj, "ztback", hud);
        u.shengli = Obj("shengli", ui, false);
        // The four labels hold the end-of-level values, in this order: kills, headshots,
        // bestcombo, coins.
        u.ui_jiesuan = new[] { "kills", "headshots", "bestcombo", "coins" }.Select(n => Label(u.shengli, n)).ToArray();
        Add<uixuanzhuan>("rays", u.shengli);
        Button(u.shengli, "xiaguan", hud);
        Button(u.shengli, "back", hud);
        u.shibai = Obj("shibai", ui, false);
        u.ui_recommendname = Label(u.shibai, "recommended");
        // These are eight sprites for recommended guns on the shibai panel, indexed 0 to 7.
        u.ui_guntu = Enumerable.Range(0, 8).Select(i => Add<UISprite>("recommendedgun" + i, u.shibai)).ToArray();
        Button(u.shibai, "shop", hud);
        Button(u.shibai, "back", hud);
        u.ui_shanpin = Obj("flash", ui, false);

        string[] sources = { "gunshot", "bgm", "scope", "win", "lose", "pass", "reload", "player", "enemy", "combo" };
        // Each entry of shengyin matches the same index in sources. Only index 1 ("bgm") loops,
        // and Sound starts looping sources playing at once; the other nine are built silent, with
        // 1 s clips.
        music.shengyin = sources.Select((n, i) => Sound(n, music.gameObject, 1, i == 1).gameObject).ToArray();
        // There are four gun clips, each 0.5 s long, named gun0 to gun3.
        music.AudioClip_gun = Enumerable.Range(0, 4).Select(i => new AudioClip("gun" + i, 0.5f)).ToArray();
        music.AudioClip_playerbaotou = new[] { new AudioClip("headshot", 1) };
        music.AudioClip_playerweibaotou = new[] { new AudioClip("bodyshot", 1) };
        music.AudioClip_playerdazhong = new[] { new AudioClip("hit", 0.5f) };
        music.AudioClip_playerweidazhong = new[] { new AudioClip("miss", 0.5f) };
        music.AudioClip_jiangshihou = new[] { new AudioClip("roar", 1) };
        music.AudioClip_jiangshitong = new[] { new AudioClip("dying", 1) };
        music.AudioClip_lianji = new[] { new AudioClip("combo", 1) };
        // This runs last so the click sounds include every button built above, on hidden panels
        // too.
        music.ui_playSound = Clicks();
    }

    /// <summary>
    /// Each clip spec is "name length", with an optional third word that makes the clip loop. For
    /// example, "zou 1 loop" gives a 1 s looping clip, and "paqi 2" gives a 2 s clip played once.
    /// The length is parsed with the invariant culture. The first argument must name one of the
    /// specs, because a[first] looks it up to set the default clip.
    /// </summary>
    static Animation Anim(GameObject go, string first, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        a.clips = clips.Select(n => n.Split(' ')).Select(n => new AnimationClip(n[0], float.Parse(n[1], CultureInfo.InvariantCulture))
        { wrapMode = n.Length > 2 ? WrapMode.Loop : WrapMode.Once }).ToArray();
        a.clip = a[first].clip;
        return a;
    }

    static void Attack(Animation a, string clip)
    {
        // The event fires 0.5 s into the clip and calls aishoot. That is halfway through the 1 s
        // "gongji" and one third of the way through the 1.5 s "bossgongji".
        a[clip].clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "aishoot" });
    }

    /// <summary>
    /// The sphere's centre is placed relative to the parent. An inactive sphere still gets its
    /// collider and radius.
    /// </summary>
    static Collider Sphere(string name, GameObject parent, Vector3 at, float radius, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.transform.localPosition = at;
        Collider k = go.AddComponent<Collider>();
        k.radius = radius;
        return k;
    }

    /// <summary>Root → "enemy" (animation, AIshoot) → bones; "shen" is five parents below the root, "tou" eight.</summary>
    static GameObject EnemyPrefab(string name, bool infected)
    {
        GameObject root = Obj(name);
        enemymove move = root.AddComponent<enemymove>();
        AIproperty ai = root.AddComponent<AIproperty>();
        AIblood blood = root.AddComponent<AIblood>();
        // Enemies move at speed 5; bosses get 6.
        root.AddComponent<NavMeshAgent>().speed = 5;
        GameObject bar = Obj("xuetiao", root);
        // The health bar sits 14 above the root and is scaled to 2 by 0.2.
        bar.transform.localPosition = new Vector3(0, 14, 0);
        bar.transform.localScale = new Vector3(2, 0.2f, 1);
        bar.AddComponent<xuetiao>();
        blood.tr = bar.transform;
        GameObject body = Obj("enemy", root);
        // Infected enemies start on "daiji" and the others on "paqi". Both kinds get the same
        // eight clips, three of which loop.
        Animation a = Anim(body, infected ? "daiji" : "paqi", "zou 1 loop", "paqi 2", "pa 1 loop", "daiji 1 loop", "gongji 1",
            "shouji 0.5", "qiandaosiwang 1.5", "houdaosiwang 1.5");
        Attack(a, "gongji");
        body.AddComponent<AIshoot>().fujiObj = root;
        // With every other bone at its local origin, Pelvis is at height 4 and Spine at 5, so the
        // body sphere "shen" centres 6 above the root. Targets uses that same offset of 6 when a
        // target has no colliders.
        GameObject spine = Obj("Spine", Obj("Pelvis", Obj("Bip01", body)));
        spine.transform.parent.localPosition = new Vector3(0, 4, 0);
        spine.transform.localPosition = new Vector3(0, 1, 0);
        Collider shen = Sphere("shen", spine, new Vector3(0, 1, 0), 2.5f);
        GameObject head = Obj("Head", Obj("Neck", Obj("Spine1", spine)));
        // Spine1 and Neck add 2 each and Head adds 1, putting the head at 5 + 5 = 10. The "tou"
        // sphere then centres at 11, with radius 1.5 against the body's 2.5.
        head.transform.parent.parent.localPosition = new Vector3(0, 2, 0);
        head.transform.parent.localPosition = new Vector3(0, 2, 0);
        head.transform.localPosition = new Vector3(0, 1, 0);
        Collider tou = Sphere("tou", head, new Vector3(0, 1, 0), 1.5f);
        // The order is body first, then head.
        ai.pengzhuang = new[] { shen.gameObject, tou.gameObject };
        // Only infected enemies get the "tu" child with a skin material, plus a second material
        // kept on enemymove.
        if (infected)
        {
            move.tu = Obj("tu", body);
            move.tu.AddComponent<SkinnedMeshRenderer>().material = new Material("skin");
            move.infectedMaterial = new Material("infected");
        }
        return Engine.Prefab(root);
    }

    static GameObject HostagePrefab(string name)
    {
        // Hostages get no enemymove, no NavMeshAgent and no colliders. Their health bar stays at
        // the root's origin.
        GameObject root = Obj(name);
        root.AddComponent<AIproperty>();
        AIblood blood = root.AddComponent<AIblood>();
        blood.tr = Obj("xuetiao", root).transform;
        // Targets reads this "siwang" clip's time to leave out a hostage once the clip has
        // started.
        Anim(Obj("hostage", root), "daiji", "daiji 1 loop", "siwang 2");
        return Engine.Prefab(root);
    }

    /// <summary>Root → "boss" (animation, AIshoot) with the weak points; only weakness0 is open at first.</summary>
    static GameObject BossPrefab(string name)
    {
        GameObject root = Obj(name);
        root.AddComponent<enemymove>();
        AIproperty ai = root.AddComponent<AIproperty>();
        bossroudian weak = root.AddComponent<bossroudian>();
        // The boss gets no AIblood and no health bar; bossroudian holds its weak points instead.
        root.AddComponent<NavMeshAgent>().speed = 6;
        GameObject body = Obj("boss", root);
        Attack(Anim(body, "bosszou", "bosszou 1 loop", "bossgongji 1.5", "bossshouji 0.6", "bosssiwang 2"), "bossgongji");
        body.AddComponent<AIshoot>().fujiObj = root;
        // The weak points rise with their index: heights 20, 25 (6 to the side) and 32, with radii
        // 3, 2.5 and 2. Only the first is active when spawned.
        weak.roudianObj = new[]
        {
            Sphere("weakness0", body, new Vector3(0, 20, 0), 3).gameObject,
            Sphere("weakness1", body, new Vector3(6, 25, 0), 2.5f, false).gameObject,
            Sphere("weakness2", body, new Vector3(0, 32, 0), 2, false).gameObject
        };
        // The same array serves as the AI's collision parts, so a weak point that is switched on
        // also becomes one of those parts.
        ai.pengzhuang = weak.roudianObj;
        return Engine.Prefab(root);
    }

    /// <summary>The bullet of the bullet camera: a trigger that cannot pass a target between frames.</summary>
    static GameObject BulletPrefab()
    {
        GameObject root = Obj("bullet");
        bulletMove move = root.AddComponent<bulletMove>();
        // The two models are created without a parent and attached in the loop below. Index 0 is
        // the visible model with a MeshRenderer; index 1 starts inactive.
        move.moxinghuan = new[] { Obj("model"), Obj("shotgunmodel", null, false) };
        move.moxinghuan[0].AddComponent<MeshRenderer>();
        foreach (GameObject m in move.moxinghuan) m.transform.parent = root.transform;
        move.weiyi = Obj("trail", root);
        GameObject hit = Obj("hit", root);
        hit.AddComponent<bulletCollision>();
        hit.AddComponent<ceshi>();
        // The hit child carries a trigger of radius 3 that moves with the bullet root.
        Collider k = hit.AddComponent<Collider>();
        k.isTrigger = true;
        k.radius = 3;
        return Engine.Prefab(root);
    }

    static GameObject Effect(string name, float seconds)
    {
        GameObject go = Obj(name);
        // A length of zero or less keeps the effect, with no effectsdelete added.
        if (seconds > 0) go.AddComponent<effectsdelete>().effectsDeleteTime = seconds;
        return Engine.Prefab(go);
    }

    /// <summary>Each living enemy, hostage and boss, with the bearing of its hit points from the crosshair.</summary>
    public static void Targets(StringBuilder s)
    {
        GameObject cam = GameObject.Find("MainCamera");
        // Outside a scene with an object named MainCamera, nothing is written.
        if (cam == null) return;
        // The angles come from the camera's rotation relative to cameraObj. Yaw is atan2(x, z) and
        // pitch is asin(y); y is clamped to [-1, 1] so that rounding cannot push Asin out of its
        // domain. For example, a forward of (0.707, 0, 0.707) gives "turned right 45.0 up 0.0".
        // The pan is cameraObj's local x, or 0 under another parent.
        Vector3 f = cam.transform.localRotation * Vector3.forward;
        Transform pan = cam.transform.parent;
        s.Append(string.Format(CultureInfo.InvariantCulture, "camera: fov {0:0.#}, turned right {1:0.0} up {2:0.0}, pan {3:0.0}\n", cam.GetComponent<Camera>().fieldOfView,
            Math.Atan2(f.x, f.z) * 180 / Math.PI, Math.Asin(Math.Max(-1, Math.Min(1, f.y))) * 180 / Math.PI, pan != null && pan.name == "cameraObj" ? pan.localPosition.x : 0));
        foreach (string group in new[] { "enemyParent", "hostageParent", "bossParent" })
        {
            GameObject parent = GameObject.Find(group);
            if (parent == null) continue;
            // n counts every child, skipped ones too, so a number keeps naming the same slot. For
            // example, if enemy 1 is dead, the next line still reads "enemy 2".
            int n = 0;
            foreach (Transform t in parent.transform.Children())
            {
                n++;
                AIproperty ai = t.GetComponent<AIproperty>();
                bool hostage = group == "hostageParent";
                // a hostage that has begun to die, a dead enemy, or a boss that is no longer the live "boss"
                if (hostage ? t.FindChild("hostage").GetComponent<Animation>()["siwang"].time > 0 : group == "bossParent" ? t.name != "boss" : ai.aiBlood <= 0) continue;
                // The line starts with the group name without "Parent", the position number, and
                // the object name with "(Clone)" removed, for example "enemy 2 walker".
                s.Append(group.Replace("Parent", "")).Append(' ').Append(n).Append(' ').Append(t.name.Replace("(Clone)", ""));
                // Health is printed only for ordinary enemies, not for hostages or bosses.
                if (!hostage && group != "bossParent") s.Append(" hp ").Append(ai.aiBlood);
                Collider[] parts = t.GetComponentsInChildren<Collider>();
                // A target with no colliders, such as a hostage, gets one bearing named "body", 6
                // above its root.
                if (parts.Length == 0) Bearing(s, "body", t.position + new Vector3(0, 6, 0), cam.transform);
                foreach (Collider k in parts) Bearing(s, k.name, k.transform.position, cam.transform);
                s.Append('\n');
            }
        }
    }

    static void Bearing(StringBuilder s, string part, Vector3 at, Transform cam)
    {
        // The offset is turned into the camera's frame, so that z is straight ahead, x is right
        // and y is up.
        Vector3 v = Quaternion.Inverse(cam.rotation) * (at - cam.position);
        // For example, an offset of (10, 0, 10) in the camera's frame gives right 45.0 and up 0.0,
        // at a distance of about 14.
        double right = Math.Atan2(v.x, v.z) * 180 / Math.PI, up = Math.Atan2(v.y, Math.Sqrt(v.x * v.x + v.z * v.z)) * 180 / Math.PI;
        s.Append(string.Format(CultureInfo.InvariantCulture, " | {0} right {1:0.0} up {2:0.0} at {3:0}", part, right, up, v.magnitude));
    }
}
