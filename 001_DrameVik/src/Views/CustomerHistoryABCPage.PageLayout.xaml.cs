/*
 * Builds the page in code: a title bar whose back image runs GOBACK on tap, and a tab view of five
 * tabs, each showing a bound Total above a list bound to Items, with tab changes routed to
 * ChangeTab.
 */
using FFImageLoading.Forms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using System;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class CustomerHistoryABCPage : ContentPage
    {
        private CachedImage image1;
        private SfTabView tabView;
        /// <summary>
        /// All five lists bind ItemsSource to the same Items path, so each shows whatever the
        /// current binding context holds.
        /// </summary>
        private SfListView listview1, listview2, listview3, listview4, listview5;

        /// <summary>
        /// Sets a Text binding on the given label and returns it, so a bound label can be built
        /// inline inside a Children initializer.
        /// </summary>
        private static Label BindText(Label label, string path)
        {
            label.SetBinding(Label.TextProperty, new Binding(path));
            return label;
        }

        /// <summary>
        /// Places each child of the grid in the row matching its position and returns the grid.
        /// </summary>
        private static Grid InRows(Grid grid)
        {
            // Children added after this call keep row 0, so call it once the grid's children are
            // final.
            for (int i = 0; i < grid.Children.Count; i++)
                Grid.SetRow(grid.Children[i], i);
            return grid;
        }

        /// <summary>
        /// Builds the page in code; this must run before any binding context is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackgroundColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"];

            var backTap = new TapGestureRecognizer();
            backTap.Tapped += GOBACK;

            image1 = new CachedImage
            {
                Source = "back.png", HorizontalOptions = LayoutOptions.Start, VerticalOptions=LayoutOptions.Center,  Margin=new Thickness(5,0,0,0),
                Aspect=Aspect.AspectFill,WidthRequest=25,HeightRequest=25,
                GestureRecognizers =
                {
                    backTap
                }
            };

            var grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,

                ColumnDefinitions =
                {
                    new ColumnDefinition{Width = new GridLength(.2, GridUnitType.Star) },
                     new ColumnDefinition{Width = new GridLength(.6, GridUnitType.Star) },
                      new ColumnDefinition{Width = new GridLength(.2, GridUnitType.Star) },
                },

                Children =
                {
                    image1,
                    {
                        new Label
                        {
                            Text = "Historial ABC",
                            HorizontalOptions =LayoutOptions.Center ,
                            FontAttributes =FontAttributes.Bold,
                            FontSize=(double)Application.Current.Resources["KangarooTitleFontSize"],
                            TextColor=Color.White,
                            VerticalTextAlignment=TextAlignment.Center,
                        },
                        1, 0
                    }
                }
            };
            this.SetValue(NavigationPage.TitleViewProperty, new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    grid
                }
            });

            tabView = new SfTabView();
            tabView.BackgroundColor = new Color(0.9647058844566345, 0.9647058844566345, 0.9647058844566345, 1);
            tabView.Margin = new Thickness(4, 0, 4, 0);
            tabView.EnableSwiping = false;
            tabView.SelectionChanged += ChangeTab;
            tabView.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                Color = (Color)Application.Current.Resources["KangarooBaseColor1"],
                Position = Syncfusion.XForms.TabView.SelectionIndicatorPosition.Top,
                AnimationDuration = 200,
                StrokeThickness = 5
            };

            listview1 = new SfListView
            {
                BackgroundColor=Color.White,
                SelectionMode=Syncfusion.ListView.XForms.SelectionMode.None,
                AutoFitMode =Syncfusion.ListView.XForms.AutoFitMode.Height,
                Margin=new Thickness(0,0,0,0),
                ItemTemplate=new DataTemplate(()=>
                {
                    var date=new DatePickerCustomView.Renderer.DatePickerCustomView()
                    {
                        MinimumDate=DateTime.Now.AddDays(-365),
                        MaximumDate=new DateTime(DateTime.Now.Year, 12, 31),
                        FontSizeDatePicker=12,
                        DateFormat = APP_SETTINGS.DATE_FORMAT
                    };
                    date.SetBinding(DatePickerCustomView.Renderer.DatePickerCustomView.DateProperty, new Binding("CreatedOn"));
                    return new StackLayout()
                    {
                        Children =
                        {
                            InRows(new Grid
                            {
                                RowSpacing=10,
                                Padding=new Thickness(20,5,20,0),
                                RowDefinitions=
                                {
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                },
                                Children=
                                {
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="No. De Vale:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "VoucherId"),
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Fecha:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            date
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Monto:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "Amount"),
                                        }
                                    },
                                }
                            }),
                        }
                    };
                })
            };
            listview1.SetBinding(SfListView.ItemsSourceProperty, "Items");

            var tab1 = new SfTabItem
            {
                Title = "Pendiente",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"],
                Content =
                    new Grid
                {
                    ColumnSpacing=0,
                    RowSpacing=5,
                    Padding=new Thickness(5,5,5,0),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    RowDefinitions =
                        {
                            new RowDefinition {Height=new GridLength(30)},
                              new RowDefinition {Height=GridLength.Star}
                        },
                    Children =
                        {
                                new StackLayout
                                {
                                        Orientation=StackOrientation.Vertical,
                                        Margin=new Thickness(10,0,0,0),
                                           Spacing=0,
                                        Children=
                                        {
                                            new StackLayout
                                            {
                                                VerticalOptions=LayoutOptions.Start,
                                                Orientation=StackOrientation.Horizontal,
                                                HorizontalOptions=LayoutOptions.End,
                                                Spacing=5,
                                                 Margin=new Thickness(0,10,0,0),
                                                Children=
                                                {
                                                    new Label
                                                    {
                                                        Text="Total:",
                                                        TextColor=Color.Black,
                                                        HorizontalTextAlignment=TextAlignment.End,
                                                        Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                        VerticalTextAlignment=TextAlignment.Start,
                                                    },
                                                     BindText(new Label {Style=(Style)Application.Current.Resources["lblHomeTotal"],TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                         HorizontalTextAlignment=TextAlignment.End,
                                                         VerticalTextAlignment=TextAlignment.Start,}, "Total"),
                                                }

                                            },

                                        }

                                },
                                { listview1, 0, 1 }
                            }
                },
            };
            tabView.Items.Add(tab1);

            listview2 = new SfListView
            {
                BackgroundColor=Color.White,
                SelectionMode=Syncfusion.ListView.XForms.SelectionMode.None,
                AutoFitMode =Syncfusion.ListView.XForms.AutoFitMode.Height,
                Margin=new Thickness(0,0,0,0),
                ItemTemplate=new DataTemplate(()=>
                {
                    var date=new DatePickerCustomView.Renderer.DatePickerCustomView()
                    {
                        MinimumDate=DateTime.Now.AddDays(-365),
                        MaximumDate=new DateTime(DateTime.Now.Year, 12, 31),
                        FontSizeDatePicker=12,
                        DateFormat = APP_SETTINGS.DATE_FORMAT
                    };
                    date.SetBinding(DatePickerCustomView.Renderer.DatePickerCustomView.DateProperty, new Binding("CreatedOn"));
                    return new StackLayout()
                    {
                        Children =
                        {
                            InRows(new Grid
                            {
                                RowSpacing=10,
                                Padding=new Thickness(20,5,20,0),
                                RowDefinitions=
                                {
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                },
                                Children=
                                {
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="No. De Vale:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "VoucherId"),
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Fecha:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            date
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Monto:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "Amount"),
                                        }
                                    },
                                }
                            }),
                        }
                    };
                })
            };
            listview2.SetBinding(SfListView.ItemsSourceProperty, "Items");

            var tab2 = new SfTabItem
            {
                Title = "Aprobado",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"],
                Content =
                    new Grid
                {
                    ColumnSpacing=0,
                    RowSpacing=5,
                    Padding=new Thickness(5,5,5,0),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    RowDefinitions =
                        {
                            new RowDefinition {Height=new GridLength(30)},
                              new RowDefinition {Height=GridLength.Star}
                        },
                    Children =
                        {
                                new StackLayout
                                {
                                        Orientation=StackOrientation.Vertical,
                                        Margin=new Thickness(10,0,0,0),
                                           Spacing=0,
                                        Children=
                                        {
                                            new StackLayout
                                            {
                                                VerticalOptions=LayoutOptions.Start,
                                                Orientation=StackOrientation.Horizontal,
                                                HorizontalOptions=LayoutOptions.End,
                                                Spacing=5,
                                                 Margin=new Thickness(0,10,0,0),
                                                Children=
                                                {
                                                    new Label
                                                    {
                                                        Text="Total:",TextColor=Color.Black,HorizontalTextAlignment=
                                                        TextAlignment.End,Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                               VerticalTextAlignment=TextAlignment.Start,
                                                    },
                                                     BindText(new Label {Style=(Style)Application.Current.Resources["lblHomeTotal"]
                                                         ,TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                         HorizontalTextAlignment=TextAlignment.End,
                                                         VerticalTextAlignment=TextAlignment.Start,}, "Total"),
                                                }

                                            }
                                        }

                                },
                                { listview2, 0, 1 }
                            }
                },
            };
            tabView.Items.Add(tab2);

            listview3 = new SfListView
            {
                BackgroundColor=Color.White,
                SelectionMode=Syncfusion.ListView.XForms.SelectionMode.None,
                AutoFitMode =Syncfusion.ListView.XForms.AutoFitMode.Height,
                Margin=new Thickness(0,0,0,0),
                ItemTemplate=new DataTemplate(()=>
                {
                    var date=new DatePickerCustomView.Renderer.DatePickerCustomView()
                    {
                        MinimumDate=DateTime.Now.AddDays(-365),
                        MaximumDate=new DateTime(DateTime.Now.Year, 12, 31),
                        FontSizeDatePicker=12,
                        DateFormat = APP_SETTINGS.DATE_FORMAT
                    };
                    date.SetBinding(DatePickerCustomView.Renderer.DatePickerCustomView.DateProperty, new Binding("CreatedOn"));
                    return new StackLayout()
                    {
                        Children =
                        {
                            InRows(new Grid
                            {
                                RowSpacing=10,
                                Padding=new Thickness(20,5,20,0),
                                RowDefinitions=
                                {
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                },
                                Children=
                                {
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="No. De Vale:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "VoucherId"),
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Fecha:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            date
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Monto:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "Amount"),
                                        }
                                    },
                                }
                            }),
                        }
                    };
                })
            };
            listview3.SetBinding(SfListView.ItemsSourceProperty, "Items");

            var tab3 = new SfTabItem
            {
                Title = "Rechazado",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"],
                 Content =
                    new Grid
                {
                    ColumnSpacing=0,
                    RowSpacing=5,
                    Padding=new Thickness(5,5,5,0),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    RowDefinitions =
                        {
                            new RowDefinition {Height=new GridLength(30)},
                              new RowDefinition {Height=GridLength.Star}
                        },
                    Children =
                        {
                                new StackLayout
                                {
                                        Orientation=StackOrientation.Vertical,
                                        Margin=new Thickness(10,0,0,0),
                                           Spacing=0,
                                        Children=
                                        {
                                            new StackLayout
                                            {
                                                VerticalOptions=LayoutOptions.Start,
                                                Orientation=StackOrientation.Horizontal,
                                                HorizontalOptions=LayoutOptions.End,
                                                Spacing=5,
                                                 Margin=new Thickness(0,10,0,0),
                                                Children=
                                                {
                                                    new Label
                                                    {
                                                        Text="Total:",
                                                        TextColor=Color.Black,
                                                        HorizontalTextAlignment=TextAlignment.End,
                                                        Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                        VerticalTextAlignment=TextAlignment.Start,
                                                    },
                                                     BindText(new Label {Style=(Style)Application.Current.Resources["lblHomeTotal"],TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                         HorizontalTextAlignment=TextAlignment.End,
                                                         VerticalTextAlignment=TextAlignment.Start,}, "Total"),
                                                }

                                            }
                                        }

                                },
                                { listview3, 0, 1 }
                            }
                },
            };
            tabView.Items.Add(tab3);

            listview4 = new SfListView
            {
                BackgroundColor=Color.White,
                SelectionMode=Syncfusion.ListView.XForms.SelectionMode.None,
                AutoFitMode =Syncfusion.ListView.XForms.AutoFitMode.Height,
                Margin=new Thickness(0,0,0,0),
                ItemTemplate=new DataTemplate(()=>
                {
                    var date=new DatePickerCustomView.Renderer.DatePickerCustomView()
                    {
                        MinimumDate=DateTime.Now.AddDays(-365),
                        MaximumDate=new DateTime(DateTime.Now.Year, 12, 31),
                        FontSizeDatePicker=12,
                        DateFormat = APP_SETTINGS.DATE_FORMAT
                    };
                    date.SetBinding(DatePickerCustomView.Renderer.DatePickerCustomView.DateProperty, new Binding("CreatedOn"));
                    return new StackLayout()
                    {
                        Children =
                        {
                            InRows(new Grid
                            {
                                RowSpacing=10,
                                Padding=new Thickness(20,5,20,0),
                                RowDefinitions=
                                {
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                },
                                Children=
                                {
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="No. De Vale:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "VoucherId"),
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Fecha:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            date
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Monto:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "Amount"),
                                        }
                                    },
                                }
                            }),
                        }
                    };
                })
            };
            listview4.SetBinding(SfListView.ItemsSourceProperty, "Items");

            var tab4 = new SfTabItem
            {
                Title = "Automatico",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"],
                Content =
                    new Grid
                {
                    ColumnSpacing=0,
                    RowSpacing=5,
                    Padding=new Thickness(5,5,5,0),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    RowDefinitions =
                        {
                            new RowDefinition {Height=new GridLength(30)},
                              new RowDefinition {Height=GridLength.Star}
                        },
                    Children =
                        {

                                new StackLayout
                                {
                                        Orientation=StackOrientation.Vertical,
                                        Margin=new Thickness(10,0,0,0),
                                           Spacing=0,
                                        Children=
                                        {
                                            new StackLayout
                                            {
                                                VerticalOptions=LayoutOptions.Start,
                                                Orientation=StackOrientation.Horizontal,
                                                HorizontalOptions=LayoutOptions.End,
                                                Spacing=5,
                                                 Margin=new Thickness(0,10,0,0),
                                                Children=
                                                {
                                                    new Label
                                                    {
                                                        Text="Total:",
                                                        TextColor=Color.Black,
                                                        HorizontalTextAlignment=TextAlignment.End,
                                                        Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                        VerticalTextAlignment=TextAlignment.Start,
                                                    },
                                                     BindText(new Label {Style=(Style)Application.Current.Resources["lblHomeTotal"],TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                         HorizontalTextAlignment=TextAlignment.End,
                                                         VerticalTextAlignment=TextAlignment.Start,}, "Total"),
                                                }

                                            }
                                        }

                                },
                                { listview4, 0, 1 }
                            }
                },
            };
            tabView.Items.Add(tab4);

            listview5 = new SfListView
            {
                BackgroundColor=Color.White,
                SelectionMode=Syncfusion.ListView.XForms.SelectionMode.None,
                AutoFitMode =Syncfusion.ListView.XForms.AutoFitMode.Height,
                Margin=new Thickness(0,0,0,0),
                ItemTemplate=new DataTemplate(()=>
                {
                    var date=new DatePickerCustomView.Renderer.DatePickerCustomView()
                    {
                        MinimumDate=DateTime.Now.AddDays(-365),
                        MaximumDate=new DateTime(DateTime.Now.Year, 12, 31),
                        FontSizeDatePicker=12,
                        DateFormat = APP_SETTINGS.DATE_FORMAT
                    };
                    date.SetBinding(DatePickerCustomView.Renderer.DatePickerCustomView.DateProperty, new Binding("CreatedOn"));
                    return new StackLayout()
                    {
                        Children =
                        {
                            InRows(new Grid
                            {
                                RowSpacing=10,
                                Padding=new Thickness(20,5,20,0),
                                RowDefinitions=
                                {
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                },
                                Children=
                                {
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="No. De Vale:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "VoucherId"),
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Fecha:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            date
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation=StackOrientation.Horizontal,
                                        Spacing=5,
                                        Children=
                                        {
                                            new Label
                                            {
                                                Text="Monto:",
                                                TextColor=Color.Black,
                                                HorizontalTextAlignment=TextAlignment.End,
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                VerticalTextAlignment=TextAlignment.Start,
                                            },
                                            BindText(new Label
                                            {
                                                Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                HorizontalTextAlignment=TextAlignment.End,
                                                VerticalTextAlignment=TextAlignment.Start,
                                            }, "Amount"),
                                        }
                                    },
                                }
                            }),
                        }
                    };
                })
            };
            listview5.SetBinding(SfListView.ItemsSourceProperty, "Items");

            var tab5 = new SfTabItem
            {
                Title = "Administrador",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"],
                 Content =
                    new Grid
                {
                    ColumnSpacing=0,
                    RowSpacing=5,
                    Padding=new Thickness(5,5,5,0),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    RowDefinitions =
                        {
                            new RowDefinition {Height=new GridLength(30)},
                              new RowDefinition {Height=GridLength.Star}
                        },
                    Children =
                        {

                                new StackLayout
                                {
                                        Orientation=StackOrientation.Vertical,
                                        Margin=new Thickness(10,0,0,0),
                                           Spacing=0,
                                        Children=
                                        {
                                            new StackLayout
                                            {
                                                VerticalOptions=LayoutOptions.Start,
                                                Orientation=StackOrientation.Horizontal,
                                                HorizontalOptions=LayoutOptions.End,
                                                Spacing=5,
                                                 Margin=new Thickness(0,10,0,0),
                                                Children=
                                                {
                                                    new Label
                                                    {
                                                        Text="Total:",
                                                        TextColor=Color.Black,
                                                        HorizontalTextAlignment=TextAlignment.End,
                                                        Style=(Style)Application.Current.Resources["lblHomeTotal"],
                                                        VerticalTextAlignment=TextAlignment.Start,
                                                    },
                                                     BindText(new Label {Style=(Style)Application.Current.Resources["lblHomeTotal"],TextColor=(Color)Application.Current.Resources["KangarooBaseColor2"],
                                                         HorizontalTextAlignment=TextAlignment.End,
                                                         VerticalTextAlignment=TextAlignment.Start,}, "Total"),
                                                }

                                            }
                                        }

                                },
                                { listview5, 0, 1 }
                            }
                },
            };
            tabView.Items.Add(tab5);

            // The rows show the change request's own members (the layout of CreateHistoryItemView),
            // not a voucher's number and amount.
            foreach (var list in new[] { listview1, listview2, listview3, listview4, listview5 })
                list.ItemTemplate = new DataTemplate(CreateHistoryItemView);

            this.Content = new Grid
            {
                Children =
                {
                    tabView,
                }
            };
        }
    }
}
