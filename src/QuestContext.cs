/// <summary>
/// Builds the Quest Entitas context from the fifty Quest component slots, names and types, starting
/// creation indices at 0.
/// </summary>
public sealed class QuestContext : Entitas.Context<QuestEntity> {

    public QuestContext()
        : base(QuestComponentsLookup.TotalComponents,
               0,
               new Entitas.ContextInfo(
                   "Quest",
                   QuestComponentsLookup.componentNames,
                   QuestComponentsLookup.componentTypes)) {
    }
}
