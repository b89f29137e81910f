/*
 * Keeps the latest TaskData from the server, replacing it whole and raising no event.
 */
using Framework;

public class ModelTask : SingletonTemplate<ModelTask>
{
    public TaskData data;

    public ModelTask()
    {
        SingletonBehaviour<NetworkManager>.inst.Register<TaskData>(taskData => data = taskData);
    }
}
