/*
 * Builds scene 0's hierarchy in code. A Canvas root holds SceneCtr, a main object with the menu
 * and four hidden sections, and the drag images. Each section gets its controller, its questions,
 * buttons and images. Build fills each controller's public fields and lists in the same order as
 * the object names, so index k of a list holds question or piece k+1. Engine calls Build on every
 * scene load, after clearing all objects and timers, so each load gives a fresh set of components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Scene 0, built in code as the Unity scene holds it, its fields and buttons wired. Names are
/// unique but for the toggles, which the keys need named by their letters.
/// </summary>
public static class Scene0
{
    public static void Build()
    {
        GameObject canvasObject = Make("Canvas", null);
        canvasObject.AddComponent<Canvas>();
        ((RectTransform)canvasObject.transform).sizeDelta = new Vector2(1920, 1080);
        Transform canvas = canvasObject.transform;
        SceneCtr sceneCtr = canvasObject.AddComponent<SceneCtr>();
        sceneCtr.cursorSprite = new Texture2D { name = "hand" };
        sceneCtr.defaultCursor = new Texture2D { name = "arrow" };
        sceneCtr.main = Make("main", canvas).transform;
        Transform menu = Make("menu", sceneCtr.main).transform;
        // Index 0 is the menu and indexes 1 to 4 follow the sections array, which the sceneList[1]
        // to sceneList[4] lookups below depend on.
        sceneCtr.sceneList = new List<Transform> { menu };
        string[] sections = { "pretest", "design", "restore", "explore" };
        for (int i = 0; i < sections.Length; i++)
        {
            // A per-pass copy keeps each lambda's own index; capturing i instead would make every
            // button pass 5.
            int index = i + 1;
            AddButton(sections[i] + "Btn", menu, () => sceneCtr.ClickMainBtn(index));
            // Sections start inactive, so their behaviours get no Awake, Start or Update until
            // they are shown.
            Transform section = Make(sections[i], sceneCtr.main, false).transform;
            AddButton(sections[i] + "Return", section, sceneCtr.ReturnMain);
            sceneCtr.sceneList.Add(section);
        }
        // The loading screen sits under the menu, hidden, with its text child.
        sceneCtr.loading = Make("loading", menu, false).transform;
        sceneCtr.progressText = Make("progressText", sceneCtr.loading).AddComponent<Text>();

        Transform pretestSection = sceneCtr.sceneList[1];
        PretestCtr pretest = pretestSection.gameObject.AddComponent<PretestCtr>();
        for (int q = 0; q < 10; q++)
        {
            // Of the ten questions only the first starts active, and it alone has six answers, A
            // to F.
            AddQuestion("pre" + (q + 1), pretestSection, q == 0, q == 0 ? "ABCDEF" : "ABCD", pretest.queList, pretest.ansList);
        }
        AddButton("preSubmit", pretestSection, pretest.NextQue);

        Transform designSection = sceneCtr.sceneList[2];
        DesignCtr design = designSection.gameObject.AddComponent<DesignCtr>();
        for (int q = 0; q < 4; q++)
        {
            string name = "des" + (q + 1);
            Transform question = AddQuestion(name, designSection, q == 0, "ABCD", design.queList, design.ansList).transform;
            // Each design question gets a hint and a hidden area. The area holds a raycastable
            // target with DesignQueImg and a group of three DesignSlot pieces whose raycast starts
            // off.
            design.tiList.Add(Make(name + "hint", question));
            GameObject area = Make(name + "area", question, false);
            design.desList.Add(area);
            Image target = AddImage(name + "target", area.transform, true, true);
            target.gameObject.AddComponent<DesignQueImg>();
            design.queImgList.Add(target);
            Transform pieces = Make(name + "pieces", area.transform).transform;
            design.tuList.Add(pieces);
            for (int k = 1; k <= 3; k++)
            {
                AddImage(name + "piece" + k, pieces, false, true).gameObject.AddComponent<DesignSlot>();
            }
        }
        // The drag image hangs off the canvas rather than a section, and it starts hidden and
        // unreachable by Send.
        design.itemUIPrefab = AddImage("desDrag", canvas, false, false).gameObject;
        design.nextBtn = AddButton("desNext", designSection, design.NextQue);
        // Next and submit both call NextQue, and submit starts hidden.
        design.subBtn = AddButton("desSubmit", designSection, design.NextQue);
        design.subBtn.gameObject.SetActive(false);

        Transform restoreSection = sceneCtr.sceneList[3];
        RestoreCtr restore = restoreSection.gameObject.AddComponent<RestoreCtr>();
        for (int q = 0; q < 10; q++)
        {
            AddQuestion("res" + (q + 1), restoreSection, q == 0, q == 0 ? "ABCDEF" : "ABCD", restore.queList, restore.ansList);
        }
        restore.restorePrefab = new List<GameObject>();
        for (int k = 0; k < 5; k++)
        {
            Image piece = AddImage("resPiece" + (k + 1), restoreSection, false, true);
            // Piece, slot, placed image and drag image share index k and the type (RestoreType)k.
            piece.gameObject.AddComponent<RestoreItemUI>().type = (RestoreType)k;
            restore.tuList.Add(piece.gameObject);
            // Only the first slot starts as a raycast target.
            Image slot = AddImage("resSlot" + (k + 1), restoreSection, k == 0, false);
            slot.gameObject.AddComponent<RestoreItem>().type = (RestoreType)k;
            restore.rs.Add(slot.gameObject);
            restore.ys.Add(AddImage("resPlaced" + (k + 1), restoreSection, false, false).gameObject);
            restore.restorePrefab.Add(AddImage("resDrag" + (k + 1), canvas, false, false).gameObject);
        }
        AddButton("resSubmit", restoreSection, restore.Submit);
        restore.finalPanel = Make("resFinal", restoreSection, false);
        // The video sits under the hidden final panel, so its player starts only once the panel is
        // shown.
        GameObject video = Make("resVideo", restore.finalPanel.transform);
        restore.rawImage = video.AddComponent<RawImage>();
        restore.video = video.AddComponent<VideoPlayer>();
        // At the player's 25 frames a second, frame 47, the last, is reached about 1.9 s after it
        // starts.
        restore.video.frameCount = 48;

        Explore explore = sceneCtr.sceneList[4].gameObject.AddComponent<Explore>();
        AddButton("exploreLink", sceneCtr.sceneList[4], explore.ConnectUrl);
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        // The constructor registers the object in Engine.objects, so creation order is also Find
        // order.
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    static Button AddButton(string name, Transform parent, Action onClick)
    {
        GameObject o = Make(name, parent);
        // BtnCtr is added before Button, so it comes first when an event goes to both.
        o.AddComponent<BtnCtr>();
        Button button = o.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // Art is a blank placeholder: the sprite is just named after its image.
    static Image AddImage(string name, Transform parent, bool raycastTarget, bool active)
    {
        Image image = Make(name, parent, active).AddComponent<Image>();
        // Naming the sprite after the object makes show print "sprite=NAME".
        image.sprite = new Sprite { name = name };
        image.raycastTarget = raycastTarget;
        return image;
    }

    // A question with its answers group of toggles named by their letters, each toggle's graphic
    // a checkmark Image.
    static GameObject AddQuestion(string name, Transform section, bool active, string letters, List<GameObject> queList, List<Transform> ansList)
    {
        // The answers object is named name + "ans" and its toggles by letter, which paths such as
        // "pre1ans/A" rely on. Each toggle's graphic is an unnamed-sprite "check" Image.
        GameObject question = Make(name, section, active);
        Transform answers = Make(name + "ans", question.transform).transform;
        foreach (char letter in letters)
        {
            GameObject toggle = Make(letter.ToString(), answers);
            toggle.AddComponent<Toggle>().graphic = Make("check", toggle.transform).AddComponent<Image>();
        }
        // Questions and answers are added in step, so their indexes match.
        queList.Add(question);
        ansList.Add(answers);
        return question;
    }
}
