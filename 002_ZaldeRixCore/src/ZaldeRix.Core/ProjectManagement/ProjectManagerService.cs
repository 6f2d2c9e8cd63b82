/*
 * Validates and applies edits to a tree of groups that hold projects, and keeps the data tied to
 * each project consistent when things are renamed, moved or deleted. Group and project
 * repositories are required; note, prompt history, terminal session and scheduled prompt
 * repositories are optional, and every cascade or count step for a missing one is skipped.
 * Deletion runs through recursive cascade helpers, and the Count methods walk the same recursion
 * without deleting, so a caller can show the impact before confirming. Custom project icons are
 * copied into ProjectIconStore on update or migration and removed from it when replaced or when
 * the project is deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZaldeRix.Core.Localization;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Core.ProjectManagement
{
    public class ProjectManagerService
    {
        private readonly IGroupRepository _groupRepository;
        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// These four stay null when the caller omits them, which turns off both the cascade delete
        /// and the impact count for their kind of data.
        /// </summary>
        private readonly INoteRepository _noteRepository;
        private readonly IPromptHistoryRepository _promptHistoryRepository;
        private readonly ITerminalSessionRepository _terminalSessionRepository;
        private readonly IScheduledPromptRepository _scheduledPromptRepository;

        public ProjectManagerService(
            IGroupRepository groupRepository,
            IProjectRepository projectRepository,
            INoteRepository noteRepository = null,
            IPromptHistoryRepository promptHistoryRepository = null,
            ITerminalSessionRepository terminalSessionRepository = null,
            IScheduledPromptRepository scheduledPromptRepository = null)
        {
            _groupRepository = groupRepository;
            _projectRepository = projectRepository;
            _noteRepository = noteRepository;
            _promptHistoryRepository = promptHistoryRepository;
            _terminalSessionRepository = terminalSessionRepository;
            _scheduledPromptRepository = scheduledPromptRepository;
        }

        public Group AddGroup(string name, string description, Guid? parentGroupId)
        {
            ValidateName(name, LocalizationStrings.ValidationGroupNameEmpty);
            ValidateParentExists(parentGroupId);
            // Both child groups and projects of the parent count as siblings, so a new group
            // cannot share a name with a project in the same container.
            ValidateSiblingNameUnique(name, parentGroupId, excludeGroupId: null, excludeProjectId: null);

            var group = new Group
            {
                Id = Guid.NewGuid(),
                Name = name,
                Description = description,
                ParentGroupId = parentGroupId
            };
            _groupRepository.Insert(group);
            return group;
        }

        public void UpdateGroup(Guid id, string name, string description, Guid? parentGroupId)
        {
            var group = _groupRepository.GetById(id);
            if (group == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetGroupNotFoundTitle,
                    LocalizationStrings.ValidationTargetGroupNotFoundMessage);

            ValidateName(name, LocalizationStrings.ValidationGroupNameEmpty);

            // Checked before the subtree test, which would also catch it, so a group made its own
            // parent gets the circular-reference message rather than the move-to-descendant one.
            if (parentGroupId == id)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationGroupCircularTitle,
                    LocalizationStrings.ValidationGroupCircularMessage);

            ValidateParentExists(parentGroupId);
            // The walk starts at the proposed parent and goes upward; reaching this group means
            // the parent lies below it. For A ← B ← C, making C the parent of A walks C → B → A
            // and rejects the move.
            if (parentGroupId.HasValue && IsGroupInSubtree(parentGroupId.Value, id))
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationGroupMoveToDescendantTitle,
                    LocalizationStrings.ValidationGroupMoveToDescendantMessage);

            ValidateSiblingNameUnique(name, parentGroupId, excludeGroupId: id, excludeProjectId: null);

            group.Name = name;
            group.Description = description;
            group.ParentGroupId = parentGroupId;
            _groupRepository.Update(group);
        }

        public void DeleteGroup(Guid id)
        {
            if (_groupRepository.GetById(id) == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetGroupNotFoundTitle,
                    LocalizationStrings.ValidationTargetGroupNotFoundMessage);

            // The existence check runs first so a missing id raises an error instead of the
            // cascade silently deleting nothing.
            DeleteGroupCascade(id);
        }

        /// <summary>
        /// 그룹(+하위 트리)을 삭제할 때 함께 삭제될 하위 그룹 수와 프로젝트 수만 셉니다.
        /// </summary>
        public void CountCascadeImpact(Guid id, out int subGroupCount, out int projectCount)
        {
            // Counts descendant groups only, not the group itself, while its own projects are
            // included. With one child group holding two projects and one project directly in the
            // root, the result is 1 sub-group and 3 projects.
            subGroupCount = 0;
            projectCount = 0;
            CountSubtreeImpact(id, ref subGroupCount, ref projectCount);
        }

        /// <summary>
        /// <see cref="DeleteGroupCascade"/>와 동일하게 재귀 사용하되 실제 삭제 없이 영향받을 항목 수만 셉니다.
        /// </summary>
        public DeletionImpact CountFullGroupImpact(Guid id)
        {
            var impact = new DeletionImpact();
            // Walks the same subtree in the same order as DeleteGroupCascade, adding each
            // project's notes, history, sessions and scheduled-step references.
            CountSubtreeImpact(id, impact);
            return impact;
        }

        /// <summary>
        /// <see cref="DeleteProjectCascade"/>와 동일하게 실제 삭제 없이 영향받을 항목 수만 셉니다.
        /// </summary>
        public DeletionImpact CountFullProjectImpact(Guid id)
        {
            var impact = new DeletionImpact();
            CountProjectCascadeImpact(id, impact);
            return impact;
        }

        public Project AddProject(string name, Guid groupId, string path)
        {
            ValidateName(name, LocalizationStrings.ValidationProjectNameEmpty);
            if (_groupRepository.GetById(groupId) == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetGroupNotFoundTitle,
                    LocalizationStrings.ValidationTargetGroupNotFoundMessage);
            ValidateSiblingNameUnique(name, groupId, excludeGroupId: null, excludeProjectId: null);

            var project = new Project
            {
                Id = Guid.NewGuid(),
                GroupId = groupId,
                Name = name,
                Path = path ?? string.Empty,
                Description = null,
                Color = Color.Empty,
                IsFavorite = false,
                Icon = null,
                IconSource = ProjectIconSource.Builtin
            };
            _projectRepository.Insert(project);
            return project;
        }

        public void UpdateProject(Guid id, string name, Guid groupId, string path, string description,
            Color color, bool isFavorite, string icon, ProjectIconSource iconSource)
        {
            var project = _projectRepository.GetById(id);
            if (project == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetProjectNotFoundTitle,
                    LocalizationStrings.ValidationTargetProjectNotFoundMessage);

            ValidateName(name, LocalizationStrings.ValidationProjectNameEmpty);
            if (_groupRepository.GetById(groupId) == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetGroupNotFoundTitle,
                    LocalizationStrings.ValidationTargetGroupNotFoundMessage);
            // The project itself is excluded so saving without a rename does not report a clash
            // with its own name.
            ValidateSiblingNameUnique(name, groupId, excludeGroupId: null, excludeProjectId: id);

            project.Name = name;
            project.GroupId = groupId;
            project.Path = path ?? string.Empty;
            project.Description = description;
            project.Color = color;
            project.IsFavorite = isFavorite;

            // Capture the previously-stored custom icon location (if any) before overwriting so it can
            // be removed once it is replaced. A legacy absolute user-folder path (pre-store
            // migration) is not tracked as "stored" by ProjectIconStore, so DeleteStored is a safe
            // no-op for it (it only removes files still under the store folder).
            var previousCustomIcon =
                project.IconSource == ProjectIconSource.Custom ? project.Icon : null;

            // For a custom icon, copy the chosen file into the app-owned store folder first so the
            // rendered icon is independent of the original absolute path (which may have been
            // removed or moved off removable media).
            if (iconSource == ProjectIconSource.Custom)
                icon = ProjectIconStore.Import(id, icon);

            project.Icon = icon;
            project.IconSource = iconSource;
            // The project record is saved before the old copy is deleted, so a failed update does
            // not leave the saved project pointing at a removed file.
            _projectRepository.Update(project);

            var newValue = project.Icon;
            // Keeping the same stored icon returns the same path from Import, so nothing is
            // deleted; picking a new file imports it under a new name, the paths differ and the
            // old copy goes; a null previous value makes DeleteStored a no-op.
            if (previousCustomIcon != newValue ||
                iconSource != ProjectIconSource.Custom)
            {
                ProjectIconStore.DeleteStored(previousCustomIcon);
            }
        }

        /// <summary>
        /// Imports every custom-icon file that still references a path outside the app-owned
        /// <see cref="ProjectIconStore"/> folder into that folder and rewrites its
        /// <c>Project.Icon</c> to the stored path.
        ///
        /// This reaches projects whose custom icon was set before the store existed and that are
        /// never edited again, so <see cref="UpdateProject"/> never re-imports them. A project whose
        /// import returns the unchanged value is left untouched.
        /// </summary>
        public void MigrateCustomIconsToStore()
        {
            // Running this again changes nothing for already imported icons, because Import
            // returns a stored path unchanged and such projects are skipped.
            foreach (var project in _projectRepository.GetAll())
            {
                if (project.IconSource != ProjectIconSource.Custom) continue;
                if (string.IsNullOrEmpty(project.Icon)) continue;

                var imported = ProjectIconStore.Import(project.Id, project.Icon);
                // Import also returns the original value when the file no longer exists, so a
                // missing legacy file keeps its old path rather than being cleared.
                if (imported == project.Icon) continue;

                project.Icon = imported;
                _projectRepository.Update(project);
            }
        }

        /// <summary>
        /// 프로젝트와 연결된 노트/프롬프트 기록/터미널 세션을 삭제하고 예약 프롬프트 단계의 참조를 해제한 뒤
        /// 프로젝트를 삭제합니다.
        /// </summary>
        public void DeleteProject(Guid id)
        {
            // The project is loaded before deletion so its icon location is still known once the
            // record is gone.
            var project = _projectRepository.GetById(id);
            if (project == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetProjectNotFoundTitle,
                    LocalizationStrings.ValidationTargetProjectNotFoundMessage);

            // Related rows are removed before the project so nothing is left referencing a deleted
            // project id.
            DeleteProjectCascade(id);
            _projectRepository.Delete(id);

            // Only files under the app-owned store are removed; a legacy custom-icon file that still
            // lives on the user's original absolute path (pre-store migration) is left untouched.
            if (project.IconSource == ProjectIconSource.Custom)
                ProjectIconStore.DeleteStored(project.Icon);
        }

        /// <summary>
        /// candidateGroupId가 subtreeRootGroupId 자신(동일 Guid) 또는 그 하위 그룹이면 true.
        /// 부모 체인을 거슬러 올라가 순환 참조(그룹X를 그룹X의 하위 그룹으로 이동하거나 A→B→A
        /// 사이클)를 방지하는 데 사용합니다.
        /// </summary>
        public bool IsGroupInSubtree(Guid candidateGroupId, Guid subtreeRootGroupId)
        {
            Guid? current = candidateGroupId;
            // 이미 존재하는 사이클(A→B→A)에 걸려도 무한루프하지 않도록 방문 집합으로 감지합니다.
            var visited = new HashSet<Guid>();
            while (current.HasValue)
            {
                if (current.Value == subtreeRootGroupId) return true;
                if (!visited.Add(current.Value)) return false;
                var group = _groupRepository.GetById(current.Value);
                // A missing group ends the walk, since the null-conditional yields null and the
                // loop stops with false.
                current = group?.ParentGroupId;
            }
            return false;
        }

        public void MoveProject(Guid id, Guid newGroupId)
        {
            var project = _projectRepository.GetById(id);
            if (project == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetProjectNotFoundTitle,
                    LocalizationStrings.ValidationTargetProjectNotFoundMessage);
            if (_groupRepository.GetById(newGroupId) == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetGroupNotFoundTitle,
                    LocalizationStrings.ValidationTargetGroupNotFoundMessage);
            // The no-op return comes after both existence checks, so an unknown project or group
            // still raises an error even when the id matches the current group.
            if (project.GroupId == newGroupId) return; // no-op

            ValidateSiblingNameUnique(project.Name, newGroupId, excludeGroupId: null, excludeProjectId: id);
            project.GroupId = newGroupId;
            _projectRepository.Update(project);
        }

        public void MoveGroup(Guid id, Guid? newParentGroupId)
        {
            var group = _groupRepository.GetById(id);
            if (group == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetGroupNotFoundTitle,
                    LocalizationStrings.ValidationTargetGroupNotFoundMessage);

            ValidateParentExists(newParentGroupId);
            // The descendant check runs before the no-op test, so an invalid target is reported
            // even if it happens to equal the current parent.
            if (newParentGroupId.HasValue && IsGroupInSubtree(newParentGroupId.Value, id))
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationGroupMoveToDescendantTitle,
                    LocalizationStrings.ValidationGroupMoveToDescendantMessage);
            if (group.ParentGroupId == newParentGroupId) return; // no-op

            // The group's own id is excluded so it does not clash with its own name in the new
            // container.
            ValidateSiblingNameUnique(group.Name, newParentGroupId, excludeGroupId: id, excludeProjectId: null);
            group.ParentGroupId = newParentGroupId;
            _groupRepository.Update(group);
        }

        /// <summary>
        /// Builds a breadcrumb from root to the given group, e.g. groups Work → Clients → Acme
        /// yield "Work &gt; Clients &gt; Acme"; an unknown id yields an empty string.
        /// </summary>
        public string BuildGroupPath(Guid groupId)
        {
            var parts = new List<string>();
            Guid? current = groupId;
            while (current.HasValue)
            {
                var group = _groupRepository.GetById(current.Value);
                // A missing parent stops the walk, so the path starts at the highest group that
                // still exists.
                if (group == null) break;
                parts.Insert(0, group.Name);
                current = group.ParentGroupId;
            }
            return string.Join(" > ", parts);
        }

        private void DeleteGroupCascade(Guid id)
        {
            // The child list is materialized before recursion because the recursive calls delete
            // groups from the same repository.
            var subGroups = _groupRepository.GetAll().Where(g => g.ParentGroupId == id).ToList();
            foreach (var sub in subGroups)
                DeleteGroupCascade(sub.Id);

            var projects = _projectRepository.GetByGroupId(id).ToList();
            foreach (var p in projects)
            {
                DeleteProjectCascade(p.Id);
                // Each project's related data is cleared before the project row itself, in the
                // same order DeleteProject uses.
                _projectRepository.Delete(p.Id);
            }

            _groupRepository.Delete(id);
        }

        /// <summary>
        /// <see cref="DeleteGroupCascade"/>의 비파괴 카운트 변형으로, 하위 그룹 수와 프로젝트 수만 셉니다.
        /// </summary>
        private void CountSubtreeImpact(Guid id, ref int subGroupCount, ref int projectCount)
        {
            var subGroups = _groupRepository.GetAll().Where(g => g.ParentGroupId == id).ToList();
            foreach (var sub in subGroups)
            {
                subGroupCount++;
                CountSubtreeImpact(sub.Id, ref subGroupCount, ref projectCount);
            }

            // Only direct projects of this group are added here; projects deeper down are added by
            // the recursive calls.
            projectCount += _projectRepository.GetByGroupId(id).Count;
        }

        private void CountSubtreeImpact(Guid id, DeletionImpact impact)
        {
            var subGroups = _groupRepository.GetAll().Where(g => g.ParentGroupId == id).ToList();
            foreach (var sub in subGroups)
            {
                impact.SubGroupCount++;
                CountSubtreeImpact(sub.Id, impact);
            }

            // Each project adds one to ProjectCount and then its related items, mirroring how
            // DeleteGroupCascade calls DeleteProjectCascade per project.
            foreach (var project in _projectRepository.GetByGroupId(id))
            {
                impact.ProjectCount++;
                CountProjectCascadeImpact(project.Id, impact);
            }
        }

        private void CountProjectCascadeImpact(Guid id, DeletionImpact impact)
        {
            if (_noteRepository != null)
                impact.NoteCount += _noteRepository.GetByProjectId(id).Count;
            if (_promptHistoryRepository != null)
                impact.PromptHistoryCount += _promptHistoryRepository.Search(id, null, DateFilterKind.None, null).Count;
            if (_terminalSessionRepository != null)
                impact.TerminalSessionCount += _terminalSessionRepository.GetByProjectId(id).Count;
            if (_scheduledPromptRepository != null)
                impact.ScheduledPromptStepCount += _scheduledPromptRepository.CountStepsReferencingProject(id);
        }

        private void DeleteProjectCascade(Guid id)
        {
            if (_noteRepository != null)
            {
                foreach (var note in _noteRepository.GetByProjectId(id).ToList())
                    _noteRepository.Delete(note.Id);
            }

            if (_promptHistoryRepository != null)
            {
                // The ids are collected first and deleted in one batch call instead of one delete
                // per entry.
                var historyIds = _promptHistoryRepository
                    .Search(id, null, DateFilterKind.None, null)
                    .Select(h => h.Id)
                    .ToList();
                _promptHistoryRepository.DeleteMany(historyIds);
            }

            if (_terminalSessionRepository != null)
            {
                foreach (var session in _terminalSessionRepository.GetByProjectId(id).ToList())
                    _terminalSessionRepository.Delete(session.Id);
            }

            // Scheduled steps survive the project's deletion; only their link to it is removed.
            _scheduledPromptRepository?.ClearProjectReferenceFromSteps(id);
        }

        private void ValidateParentExists(Guid? parentGroupId)
        {
            // A null parent means the root level and needs no check.
            if (parentGroupId.HasValue && _groupRepository.GetById(parentGroupId.Value) == null)
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationTargetParentMissingTitle,
                    LocalizationStrings.ValidationTargetParentMissingMessage);
        }

        private void ValidateName(string name, string emptyKey)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // The passed key only selects between the group and project messages; any key
                // other than the group one produces the project message.
                if (emptyKey == LocalizationStrings.ValidationGroupNameEmpty)
                    throw new LocalizableArgumentException(
                        LocalizationStrings.ValidationGroupNameEmptyTitle,
                        LocalizationStrings.ValidationGroupNameEmptyParamName,
                        LocalizationStrings.ValidationGroupNameEmptyMessage);

                throw new LocalizableArgumentException(
                    LocalizationStrings.ValidationProjectNameEmptyTitle,
                    LocalizationStrings.ValidationGroupNameEmptyParamName,
                    LocalizationStrings.ValidationProjectNameEmptyMessage);
            }
        }

        private void ValidateSiblingNameUnique(string name, Guid? containerGroupId, Guid? excludeGroupId, Guid? excludeProjectId)
        {
            // The comparison uses the trimmed, case-insensitive form, so "Docs " clashes with an
            // existing "docs"; the name that gets stored is the untrimmed value.
            var trimmed = name.Trim();
            if (IsSiblingNameTaken(trimmed, containerGroupId, excludeGroupId, excludeProjectId))
                throw new LocalizableInvalidOperationException(
                    LocalizationStrings.ValidationSiblingNameDuplicateTitle,
                    LocalizationStrings.ValidationSiblingNameDuplicateMessage,
                    trimmed);
        }

        private bool IsSiblingNameTaken(string name, Guid? containerGroupId, Guid? excludeGroupId, Guid? excludeProjectId)
        {
            // Sibling groups are checked for every container, including the root when
            // containerGroupId is null.
            var childGroups = _groupRepository.GetChildren(containerGroupId);
            if (childGroups.Any(g => g.Id != excludeGroupId &&
                                     string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
                return true;

            // Projects always belong to a group, so at the root level only groups can clash.
            if (containerGroupId.HasValue)
            {
                var childProjects = _projectRepository.GetByGroupId(containerGroupId.Value);
                if (childProjects.Any(p => p.Id != excludeProjectId &&
                                           string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
                    return true;
            }

            return false;
        }

        public string SuggestUniqueName(string baseName, Guid? containerGroupId)
        {
            // The base name is tested as given, without trimming.
            if (!IsSiblingNameTaken(baseName, containerGroupId, null, null)) return baseName;
            // Numbering starts at 2 so the first variant reads like a second copy: if "App" and
            // "App 2" are taken, "App 3" is returned. After 9999 failed candidates the method
            // throws.
            for (int i = 2; i <= 10000; i++)
            {
                var candidate = baseName + " " + i;
                if (!IsSiblingNameTaken(candidate, containerGroupId, null, null)) return candidate;
            }
            throw new LocalizableInvalidOperationException(
                LocalizationStrings.ValidationSuggestNameExhaustedTitle,
                LocalizationStrings.ValidationSuggestNameExhaustedMessage,
                baseName);
        }
    }
}
