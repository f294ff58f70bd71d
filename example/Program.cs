// Does what the phone's platform project does: sets up the platform and loads the app.
using GoogleHomeActions;
using PhoneStandIn;

Phone.Init();
Phone.LoadApplication(new App());
