using System.Reflection;
using Framework;
using Framework.Config;
using Framework.UI;
using UnityEngine;

/// <summary>
/// Starts the game: in Awake the UI camera, QuickPay, the models (so their handlers are
/// registered before the first message), the config tables and the states; in Start, after the
/// scene has set enableGM, state "Login".
/// </summary>
public class GameManager : SingletonBehaviour<GameManager>
{
    public bool enableGM;

    private void Awake()
    {
        _ = UICamera.inst;
        _ = QuickPay.inst;
        _ = ModelLogin.inst;
        _ = ModelPlayer.inst;
        _ = ModelGuide.inst;
        _ = ModelMail.inst;
        _ = ModelTask.inst;
        _ = ModelMiner.inst;
        _ = ModelAdventure.inst;
        _ = ModelBattle.inst;
        LoadConfigs();

        var states = GameStateManager.inst;
        states.AddState(new PanelState("Login", typeof(PanelLogin)));
        states.AddState(new PanelState("Main", typeof(PanelMain), true));
        states.AddState(new PanelState("Battle", null));
        states.AddState(new PanelState("Adventure", null));
    }

    private void Start()
    {
        GameStateManager.inst.EnterState("Login");
    }

    private void Update()
    {
        GameStateManager.inst.Update();
    }

    /// <summary>
    /// Loads each [Config] class from its path, filling the item type of its _itemList.
    /// </summary>
    private void LoadConfigs()
    {
        foreach (var type in GetType().Assembly.GetTypes())
        {
            var config = type.GetCustomAttribute<ConfigAttribute>();
            if (config == null)
            {
                continue;
            }
            var itemType = type.GetField("_itemList", BindingFlags.NonPublic | BindingFlags.Static).FieldType.GetGenericArguments()[0];
            ConfigLoader.Load(ResourceManager.inst.LoadAsset<TextAsset>(config.path).text, type, itemType);
        }
    }
}
