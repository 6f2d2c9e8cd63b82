using System.Collections.Generic;
using System.Linq;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.ProjectManagement
{
    /// <summary>
    /// 리포지토리(DB)가 노드를 생성순 등 임의 순서로 내보내더라도, 트리는 부모 단위로 이름 오름차순
    /// 정렬해 그리도록 하기 위한 순수(UI 비의존) 정렬 유틸입니다.
    /// </summary>
    public static class TreeNameOrdering
    {
        /// <summary>
        /// 이름 오름차순(대소문자 무시)으로 정렬한 새 리스트를 반환합니다. Name이 null이어도 예외 없이
        /// 안정적으로 정렬됩니다(빈 문자열로 취급).
        /// </summary>
        public static List<T> ByName<T>(IEnumerable<T> items, System.Func<T, string> nameOf)
            => items
               .OrderBy(x => nameOf(x) ?? string.Empty, System.StringComparer.CurrentCultureIgnoreCase)
               .ToList();

        /// <summary>
        /// 그룹 트리 전용: “부모가 항상 자식보다 먼저 나옴”을 보장하는 결정적 정렬입니다. 입력된 그룹
        /// 집합을 기준으로 위상 순서로 재배치하므로 입력 순서에 의존하지 않습니다. 각 형제 레벨 내부에서는
        /// 이름순(대/소문자 무시, null → 빈 문자열)이며, 부모가 입력 집합 안에 없는(고아) 그룹도 루트와
        /// 동일하게 취급되어 누락되지 않습니다.
        /// </summary>
        public static List<Group> GroupsParentFirstByName(IEnumerable<Group> groups, System.Func<Group, string> nameOf)
        {
            // Sorting once up front keeps both the root list and each lookup bucket in name order.
            // ToLookup preserves source order within each key.
            var source = ByName(groups, nameOf);
            // 스냅샷에 실제 포함된 그룹 id 집합 — 부모가 이 집합 밖(리포지토리에 없음)이면 고아로 보고
            // 루트(부모 없음)와 동일하게 취급해 누락 없이 루트 형제 목록에 포함시킵니다.
            var presentIds = new HashSet<System.Guid>(source.Select(g => g.Id));
            // 부모 id → 그 부모를 가진 자식들(이미 이름순으로 정렬된 상태로 유지됨) 조회 맵.
            var childrenByParentId = source.Where(g => g.ParentGroupId.HasValue && presentIds.Contains(g.ParentGroupId.Value))
                                           .ToLookup(g => g.ParentGroupId.Value);
            // visited is shared by both passes, so every input group appears in the result exactly
            // once.
            var result = new List<Group>();
            var visited = new HashSet<System.Guid>();

            // 루트(부모 없음 또는 부모가 스냅샷 밖에서 찾아지지 않는 고아) 그룹을 이름순으로 훑으며
            // 각 루트 아래 서브트리를 먼저(부모→자식 하향식 재귀) 확정한 뒤 다음 루트로 넘어갑니다.
            foreach (var group in source.Where(g => !g.ParentGroupId.HasValue || !presentIds.Contains(g.ParentGroupId.Value)))
                AddSubtree(group, childrenByParentId, visited, result);

            // 방어적 보강: 만약 스냅샷 안에 부모-자식 사이클이 있어 위에서 서브트리에 도달하지
            // 못한(= visited에 안 들어간) 그룹이 남아 있으면, 손실되지 않도록 남은 것을 이름순으로 붙임.
            foreach (var group in source.Where(g => !visited.Contains(g.Id)))
                AddSubtree(group, childrenByParentId, visited, result);

            return result;
        }

        private static void AddSubtree(Group group, ILookup<System.Guid, Group> childrenByParentId,
            HashSet<System.Guid> visited, List<Group> result)
        {
            // In a parent/child cycle, the name-first member reached by the fallback pass becomes
            // the top of that chain. The rest of the chain follows beneath it.
            if (!visited.Add(group.Id)) return; // 사이클/중복 방지(재방문 시 무시)
            result.Add(group);
            foreach (var child in childrenByParentId[group.Id])
                AddSubtree(child, childrenByParentId, visited, result);
        }
    }
}
