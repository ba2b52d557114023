/*
 * Common quest view: its id, its targets and whether it is complete.
 */
using System.Collections.Generic;

namespace Models
{
  public interface IQuestModelBase
  {
    string Id { get; }
    List<QuestTargetModel> Targets { get; }
    bool IsComplete { get; }
  }
}
