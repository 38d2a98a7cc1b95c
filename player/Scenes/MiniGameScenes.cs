// Scene stand-ins for the mini-games: MCQ, Puzzle and Market game, each with its instructions and congratulations.
using System;
using System.Collections.Generic;
using I2.Loc;
using Telletia.Unity.Activity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class MiniGameScenes
{
    // Stands in for an animation event: calls back each time the animator's layer enters the state.
    class StateEvent : MonoBehaviour
    {
        public Animator animator;
        public int layer;
        public string state;
        public Action action;
        bool inState;

        void Update()
        {
            var now = animator.GetCurrentAnimatorStateInfo(layer).IsName(state);
            if (now && !inState)
            {
                action();
            }
            inState = now;
        }
    }

    // Answers instantiated from a prefab are named after their term, so that `click TERM` reaches each one.
    class NamedByTerm : MonoBehaviour
    {
        void Start()
        {
            name = GetComponentInChildren<Localize>().Term;
        }
    }

    static void OnState(Component target, int layer, string state, Action action)
    {
        var e = target.gameObject.AddComponent<StateEvent>();
        e.animator = target.GetComponent<Animator>();
        e.layer = layer;
        e.state = state;
        e.action = action;
    }

    static void Overlays()
    {
        ChurchCastleScenes.Instructions();
        Stage.Build<UICongratulations>(UIReferencedObjectIds.UI_9, ui => Stage.Button(ui.transform, "buttonNext", ui.Next));
    }

    // A child anchored at its parent's lower left corner, so that it keeps its place when the screen turns.
    static T Child<T>(Transform parent, string name, Vector2 size) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        var rect = Stage.Add<RectTransform>(go);
        rect.sizeDelta = size;
        rect.anchorMin = rect.anchorMax = Vector2.zero;
        return Stage.Add<T>(go);
    }

    // Answers: click the answer's term (mcq_q1_a1 ...), then buttonValidate, then buttonValidate again for the next one.
    [SceneBuilder("MCQActivity")]
    static void MCQ()
    {
        Stage.Build<UIMCQ>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            var animator = ui.GetComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController
            {
                Triggers = { ["triggerTransition"] = (1, "stateTransition"), ["triggerTransitionEnd"] = (1, "stateIdle") }
            };
            OnState(ui, 1, "stateTransition", () =>
            {
                ui.OnTransitionEnd();
                animator.SetTrigger("triggerTransitionEnd");
            });
            foreach (var field in new[] { "mainSheet", "transitionSheet" })
            {
                var sheet = Stage.Get<MCQSheet>(ui, field);
                foreach (var prefab in new[] { "answerSmartphonePrefab", "answerTabletPrefab" })
                {
                    var answer = Stage.Get<GameObject>(sheet, prefab);
                    Stage.Fill(Stage.Add<MCQToggle>(answer));
                    answer.AddComponent<NamedByTerm>();
                }
                Stage.Button(sheet.transform, "buttonValidate", sheet.ValidateAnswer);
            }
            // The next sheet only shows during the transition.
            Stage.Get<MCQSheet>(ui, "transitionSheet").gameObject.SetActive(false);
        });
        Overlays();
    }

    // Landscape 1920x1080: the board (1080x1080) in the middle holds four 540x540 slots, centres at x 690/1230,
    // y 270/810 (piece1 top left, piece2 top right, piece3 bottom left, piece4 bottom right); the pieces wait in
    // the trays on each side: `drag piece1 690 810`.
    [SceneBuilder("PuzzleActivity")]
    static void Puzzle()
    {
        Stage.Build<UIPuzzle>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            Stage.Set(ui, "scaleFactor", 0.5f);
            var spot = Stage.Prefab("spotPrefab");
            Stage.Add<RectTransform>(spot.gameObject);
            Object.DestroyImmediate(Stage.Get<GameObject>(ui, "prefab"));
            Stage.Set(ui, "prefab", spot.gameObject);
            foreach (var (field, side) in new[] { ("piecesAreaLeft", 0f), ("piecesAreaRight", 1f) })
            {
                var area = Stage.Get<RectTransform>(ui, field);
                area.anchorMin = new Vector2(side, 0f);
                area.anchorMax = new Vector2(side, 1f);
                area.pivot = new Vector2(side, 0.5f);
                area.sizeDelta = Vector2.zero;
            }
            var board = Stage.Get<RectTransform>(ui, "puzzleArea");
            board.sizeDelta = new Vector2(1080f, 1080f);
            var pieces = Stage.Get<List<PuzzleItem>>(ui, "pieces");
            for (var i = 0; i < 4; i++)
            {
                var piece = Child<PuzzleItem>(board, "piece" + (i + 1), new Vector2(540f, 540f));
                piece.GetComponent<RectTransform>().anchoredPosition = new Vector2(i % 2 == 0 ? 270f : 810f, i < 2 ? 810f : 270f);
                Stage.Add<Image>(piece.gameObject);
                pieces.Add(piece);
            }
            var solution = Stage.Get<PuzzleSolution>(ui, "puzzleSolution");
            Object.DestroyImmediate(Stage.Get<UIPuzzle>(solution, "uiPuzzle").gameObject);
            Stage.Set(solution, "uiPuzzle", ui);
            OnState(solution, 0, "stateOn", solution.End);
        });
        Overlays();
    }

    // Landscape: baskets (400x400) centred at (480, 300) for fruit and vegetables, (1440, 300) for drinks; the items
    // wait at y 800: `drag apple 480 300`.
    [SceneBuilder("MarketGameActivity")]
    static void MarketGame()
    {
        Stage.Build<UIMarketGame>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            var baskets = Stage.Get<List<MarketBasket>>(ui, "baskets");
            foreach (var (name, type, x) in new[] { ("basketFruit", MarketItemType.FRUIT_AND_VEGETABLE, 480f), ("basketDrink", MarketItemType.DRINK, 1440f) })
            {
                var basket = Child<MarketBasket>(ui.transform, name, new Vector2(400f, 400f));
                basket.transform.position = new Vector3(x, 300f, 0f);
                Stage.Set(basket, "type", type);
                baskets.Add(basket);
            }
            var items = Stage.Get<List<MarketItem>>(ui, "items");
            foreach (var (name, type, x) in new[] { ("apple", MarketItemType.FRUIT_AND_VEGETABLE, 700f), ("cider", MarketItemType.DRINK, 960f), ("carrot", MarketItemType.FRUIT_AND_VEGETABLE, 1220f) })
            {
                var item = Child<MarketItem>(ui.transform, name, new Vector2(200f, 200f));
                item.transform.position = new Vector3(x, 800f, 0f);
                Stage.Add<Image>(item.gameObject);
                Stage.Set(item, "type", type);
                Stage.Set(item, "term", "marketGame_" + name);
                items.Add(item);
            }
        });
        Overlays();
    }
}
