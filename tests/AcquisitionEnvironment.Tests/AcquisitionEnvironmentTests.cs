/*
 * Tests of the acquisition environment view models. Each test builds a Host and drives it through
 * the commands, properties and drops the view would use. It then asserts the names, ids, channels
 * and list order that result. The AuditTrailTests double is installed as the audit service for
 * every test, so each change is challenged and accepted, and its Dispose clears what was queued.
 * In most tests the host starts with Standard, Helium KED on channel B and Ammonia DRC, and the
 * tests hold it to at most nine environments, new DRC gases above ammonia, and defaults that
 * cannot be removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CommonControls.Gases;
using DRALAREN.Lanritro.AcquisitionEnvironment;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using DRALAREN.Lanritro.AcquisitionEnvironment.UIUtil;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;
using DRALAREN.PelsaRa.Utility;
using Xunit;

namespace AcquisitionEnvironment.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards, so each test gets its
    /// own audit double and leaves no queued entries behind.
    /// </summary>
    public class AcquisitionEnvironmentTests : IDisposable
    {
        // Enhanced security on, every change accepted: AuditTrailTests' audit double, whose
        // Dispose drops what a test queued.
        private readonly AuditTrailTests _audit = new AuditTrailTests();

        public void Dispose()
        {
            _audit.Dispose();
        }

        [Fact]
        public void LoadedEnvironmentsReadBackAsCopiesInStdKedDrcOrder()
        {
            var host = Host.Q();

            var items = host.ViewModel.ConfiguredAcqEnvItems;
            Assert.Equal(new[] { "Standard", "Helium KED", "Ammonia DRC" }, items.Select(i => i.AcqName));
            var helium = items[1];
            Assert.Equal(2, helium.AcqEnvId);
            Assert.Equal(ChannelEnum.ChannelB, helium.Channel);
            Assert.Equal(5, helium.Flow);
            Assert.Equal(15, helium.Delay);

            // Changing the channel on the item that was read back leaves the host's Helium KED on
            // channel B and in the assigned list. This shows that ConfiguredAcqEnvItems hands out
            // copies, not the live items.
            helium.Channel = ChannelEnum.NoChannel;
            Assert.Equal(ChannelEnum.ChannelB, host.Item("Helium KED").Channel);
            Assert.Equal(new[] { "Helium KED", "Ammonia DRC" }, host.ViewModel.AssignedAcqEnvItems.Select(i => i.AcqName));
        }

        [Fact]
        public void AddedEnvironmentIsNamedFromGasAndModeAndADuplicateIsRefused()
        {
            var host = Host.Q();

            // Adding the same gas and mode twice returns the same name, and the Names assert below
            // shows a single Oxygen DRC, so the duplicate was refused.
            Assert.Equal("Oxygen DRC", host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen)));
            Assert.Equal("Oxygen DRC", host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen)));
            // The unlinked flag appends Unlinked, which makes a distinct name, so this is not a
            // duplicate.
            Assert.Equal("Oxygen DRC Unlinked", host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen), dacsUnlinked: true));

            // New DRC entries go above Ammonia DRC, in the order they were added.
            Assert.Equal(new[] { "Oxygen DRC", "Oxygen DRC Unlinked", "Ammonia DRC" }, host.Names(Mode.Drc));
            var oxygen = host.Item("Oxygen DRC").AcqEnvItemModel;
            // The type list keeps the default environments' ids; a new name takes the next free id.
            Assert.Equal(4, oxygen.AcqEnvId);
            Assert.Equal(ChannelEnum.NoChannel, oxygen.Channel);
            Assert.Equal(0.45, oxygen.Rpq);
            var unlinked = host.Item("Oxygen DRC Unlinked").AcqEnvItemModel;
            // Oxygen DRC took 4 and this entry 5, so the refused duplicate between them used up no
            // id.
            Assert.Equal(5, unlinked.AcqEnvId);
            Assert.False(unlinked.DacsLinked);
            Assert.Equal(AcqEnvItemModel.DefaultSettlingDelay, unlinked.SettlingDelay);
            // The type list also holds the id by name; for a name it lacks it gives -1, as the
            // removal test shows.
            Assert.Equal(5, host.ViewModel.AcqEnvTypeList.GetAcqEnvId("Oxygen DRC Unlinked"));
        }

        [Fact]
        public void StandardModeDialogNamesStandardAndKedTakesItsModeString()
        {
            var host = Host.Q();

            // The standard-mode add yields Standard Unlinked without the unlinked flag, and its
            // DacsLinked is false.
            Assert.Equal("Standard Unlinked", host.Add(Mode.Std, null));
            // A KED name is the gas, then KED, then Custom QID when a custom QID is asked for;
            // that item's DefaultQid is false.
            Assert.Equal("Argon KED Custom QID", host.Add(Mode.Ked, Host.Gas(GasEnum.Argon), customQid: true));
            // Argon KED is not in the standard list, because each mode keeps its own list.
            Assert.Equal(new[] { "Standard", "Standard Unlinked" }, host.Names(Mode.Std));
            Assert.False(host.Item("Standard Unlinked").AcqEnvItemModel.DacsLinked);
            Assert.False(host.Item("Argon KED Custom QID").AcqEnvItemModel.DefaultQid);
        }

        [Fact]
        public void RemoveAsksFirstProtectsTheDefaultsAndCanBeUndone()
        {
            var host = Host.Q();
            host.Add(Mode.Drc, Host.Gas(GasEnum.Argon));
            host.Add(Mode.Drc, Host.Gas(GasEnum.Argon), customQid: true);
            // Argon DRC is put on channel B so that the undo below can show the restored item
            // takes its gas's current channel instead.
            host.Item("Argon DRC").Channel = ChannelEnum.ChannelB;
            var drc = host.List(Mode.Drc);

            // Each default (Ammonia DRC, Helium KED, Standard) is selected in its own list, and
            // Remove stays disabled for all three.
            host.Select(Mode.Drc, "Ammonia DRC");
            Assert.False(drc.RemoveAcqEnvItemCommand.CanExecute(null));
            host.Select(Mode.Ked, "Helium KED");
            Assert.False(host.List(Mode.Ked).RemoveAcqEnvItemCommand.CanExecute(null));
            host.Select(Mode.Std, "Standard");
            Assert.False(host.List(Mode.Std).RemoveAcqEnvItemCommand.CanExecute(null));

            host.Select(Mode.Drc, "Argon DRC");
            Assert.True(drc.RemoveAcqEnvItemCommand.CanExecute(null));
            // With Confirm false the prompt is declined, so nothing is removed and no undo is
            // offered.
            host.Confirm = false;
            drc.RemoveAcqEnvItemCommand.Execute(null);
            // The count of 3 is Argon DRC, Argon DRC Custom QID and Ammonia DRC.
            Assert.Equal(3, drc.GetItemCount());
            Assert.False(drc.UndoCommand.CanExecute(null));

            host.Confirm = true;
            drc.RemoveAcqEnvItemCommand.Execute(null);
            Assert.Equal(new[] { "Argon DRC Custom QID", "Ammonia DRC" }, host.Names(Mode.Drc));
            // The type list gives -1 for Argon DRC, so removal dropped its id as well as the item.
            Assert.Equal(-1, host.ViewModel.AcqEnvTypeList.GetAcqEnvId("Argon DRC"));

            // The restored environment takes the channel its gas is on now, its place above
            // ammonia, and its id back.
            host.Item("Argon DRC Custom QID").Channel = ChannelEnum.ChannelA;
            drc.UndoCommand.Execute(null);
            // The declined and the accepted removal account for two of these three confirmations.
            Assert.Equal(3, host.Confirmations);
            Assert.Equal(new[] { "Argon DRC Custom QID", "Argon DRC", "Ammonia DRC" }, host.Names(Mode.Drc));
            Assert.Equal(ChannelEnum.ChannelA, host.Item("Argon DRC").Channel);
            Assert.Equal(5, host.ViewModel.AcqEnvTypeList.GetAcqEnvId("Argon DRC"));
            // With the one removal undone, nothing is left to undo.
            Assert.False(drc.UndoCommand.CanExecute(null));
        }

        [Fact]
        public void ModelXProtectsMethaneDrcAndRemovesNothingWithoutASelection()
        {
            // This host is given its own two environments, Standard (id 0, no channel) and Methane
            // DRC (id 3, channel B). Here Methane DRC takes the protected place that Ammonia DRC
            // has in the other tests.
            var host = new Host(2, true, false,
                new AcqEnvItemModel(0, "Standard", Host.Gas(GasEnum.NoGas), ChannelEnum.NoChannel, Mode.NoGas),
                new AcqEnvItemModel(3, "Methane DRC", Host.Gas(GasEnum.Methane), ChannelEnum.ChannelB, Mode.DRC, null, 15, 0, 0.45));
            host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen));
            var drc = host.List(Mode.Drc);

            // Nothing is selected yet, so Remove is disabled even though Oxygen DRC could be
            // removed.
            Assert.False(drc.RemoveAcqEnvItemCommand.CanExecute(null));
            host.Select(Mode.Drc, "Methane DRC");
            Assert.False(drc.RemoveAcqEnvItemCommand.CanExecute(null));
            host.Select(Mode.Drc, "Oxygen DRC");
            Assert.True(drc.RemoveAcqEnvItemCommand.CanExecute(null));
        }

        [Fact]
        public void NoMoreThanNineEnvironmentsInAll()
        {
            var host = Host.Q();
            // The host starts with three environments; these five DRC gases make eight, and
            // AddGasCommand is checked to be enabled before each add.
            var gases = new[] { GasEnum.Oxygen, GasEnum.Methane, GasEnum.Argon, GasEnum.Neon, GasEnum.Xenon };
            foreach (var gas in gases)
            {
                Assert.True(host.ViewModel.AddGasCommand.CanExecute(null));
                host.Add(Mode.Drc, Host.Gas(gas));
            }
            // At eight the KED add is still allowed, and it makes the ninth.
            Assert.True(host.List(Mode.Ked).AddAcqEnvItemCommand.CanExecute(host.List(Mode.Ked)));
            host.Add(Mode.Ked, Host.Gas(GasEnum.Hydrogen));

            // The limit counts all lists together, so even the standard list, which holds only
            // Standard, can no longer add.
            Assert.Equal(9, host.ViewModel.AcqEnvListsViewModel.GetTotalItemCount());
            Assert.False(host.ViewModel.AddGasCommand.CanExecute(null));
            Assert.False(host.List(Mode.Std).AddAcqEnvItemCommand.CanExecute(host.List(Mode.Std)));
        }

        [Fact]
        public void DrcListKeepsAmmoniaBelowTheOtherGases()
        {
            var host = Host.Q();
            host.Add(Mode.Drc, Host.Gas(GasEnum.Ammonia), customQid: true);
            host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen));
            host.Add(Mode.Drc, Host.Gas(GasEnum.Methane));

            // Oxygen and methane were added after the ammonia custom-QID entry yet sort above both
            // ammonia entries, while the ammonia entries keep the order in which they were added.
            Assert.Equal(new[] { "Oxygen DRC", "Methane DRC", "Ammonia DRC", "Ammonia DRC Custom QID" }, host.Names(Mode.Drc));

            // Dragging reorders the list, but ammonia goes back below the others.
            var drc = host.List(Mode.Drc);
            // Both drops target index 0. The first swaps Oxygen DRC and Methane DRC, and the
            // second leaves that order, with ammonia still last.
            drc.ProcessDrop(null, new ProcessDropEventArgs<AcqEnvItemViewModel>(1, 0));
            drc.ProcessDrop(null, new ProcessDropEventArgs<AcqEnvItemViewModel>(2, 0));
            Assert.Equal(new[] { "Methane DRC", "Oxygen DRC", "Ammonia DRC", "Ammonia DRC Custom QID" }, host.Names(Mode.Drc));
        }

        [Fact]
        public void AcquisitionOrderFollowsTheListsAndLeavesOutEnvironmentsWithoutChannel()
        {
            var host = Host.Q();
            var changed = new List<string>();
            // Recording PropertyChanged names checks that the view model announces the new order,
            // so bound views refresh.
            host.ViewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen));
            host.Add(Mode.Std, null);
            // Oxygen DRC is missing because a new environment has no channel. Standard Unlinked
            // follows Standard, then the KED and DRC lists follow in turn.
            Assert.Equal(new[] { "Standard", "Standard Unlinked", "Helium KED", "Ammonia DRC" }, host.ViewModel.AcqEnvAcquisitionOrderList);
            Assert.Contains("AcqEnvAcquisitionOrderList", changed);

            // Giving oxygen channel B brings Oxygen DRC into the order, above Ammonia DRC as in
            // its list. Helium KED, which held channel B before, drops out.
            host.Item("Oxygen DRC").Channel = ChannelEnum.ChannelB;
            Assert.Equal(new[] { "Standard", "Standard Unlinked", "Oxygen DRC", "Ammonia DRC" }, host.ViewModel.AcqEnvAcquisitionOrderList);
        }
    }
}
