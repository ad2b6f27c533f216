/*
 * Sets the Crashlytics user identifier to the user's ID whenever a FirebaseUserInfo entity with
 * user info is added after Initialize.
 */
using Entitas;
using Fabric.Crashlytics;
using FullSerializer;
using Gamelogic.Grids2;

public class CrashlyticsSystem : IInitializeSystem
{
	readonly Contexts contexts;

	public CrashlyticsSystem(Contexts _contexts)
	{
		contexts = _contexts;
	}

	public void Initialize()
	{
		contexts.appState.GetGroup(AppStateMatcher.FirebaseUserInfo).OnEntityAdded += (_group, _entity, _index, _component) =>
		{
			if (_entity.firebaseUserInfo.UserInfo != null)
			{
				Fabric.Crashlytics.Crashlytics.SetUserIdentifier(_entity.firebaseUserInfo.UserInfo.UserId);
			}
		};
	}
}
